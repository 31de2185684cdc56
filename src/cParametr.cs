/*
 * Wraps XML var nodes that describe device parameters in typed objects. Each object reads the
 * node's current value into display text and can write a changed value back as an XML fragment.
 * cParametr.Create picks a subclass from the node's type attribute. Each subclass constructor
 * calls Refresh, which parses the node, stores readable text in sValue and, in most subclasses,
 * sets bValueOk. button_Click copies sName into sLabelName and calls Change_Parametr, which most
 * subclasses override to open an edit dialog. Get_XML rebuilds the ancestor chain of oNodeVar in a
 * new document, with the value in the innermost element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DeviseReport;
using System.Windows.Forms;

namespace Logger
{
    // Classes used to Query, Config Devices

    public class cParametr
    {
        /// <summary>
        /// Set by subclass Refresh methods once a usable value was parsed; the base Refresh never
        /// changes it.
        /// </summary>
        public bool bValueOk = false;

        /// <summary>
        /// Node the value is read from; replaced on every Refresh(XmlNode) call.
        /// </summary>
        public XmlNode oNodeVar;
        public string sPath;

        public string sName;
        public string sLabelName;

        public string sType;
        /// <summary>
        /// Display text of the value; the base Get_XML writes it back as the innermost element's
        /// text.
        /// </summary>
        public string sValue;

        public bool bLocked = false;

        /// <summary>
        /// If the name or type attribute is missing, sName and sType stay null; Create returns null
        /// for such nodes before any constructor runs.
        /// </summary>
        public cParametr(XmlNode oNode)
        {
            oNodeVar = oNode;
            XmlAttribute oAttrName = oNode.Attributes["name"];
            XmlAttribute oAttrType = oNode.Attributes["type"];

            if (oAttrName == null || oAttrType == null) return;

            sName = oAttrName.InnerText;
            sType = oAttrType.InnerText;
        }
        /// <summary>
        /// Event-handler signature so it can be wired to a button; the edit dialog labels the field
        /// with the parameter's name.
        /// </summary>
        public virtual void button_Click(object sender, EventArgs e)
        {
            sLabelName = sName;
            Change_Parametr();
        }

        public virtual void Change_Parametr()
        {
        }

        /// <summary>
        /// Rebinds to the given node, then reads its value through the parameterless Refresh;
        /// subclasses that override this method parse the node themselves.
        /// </summary>
        public virtual void Refresh(XmlNode oNode)
        {
            sValue = "";
            oNodeVar = oNode;
            Refresh();
        }
        /// <summary>
        /// Takes the text of the node's last child, so for a var whose last child is
        /// &lt;v&gt;5&lt;/v&gt;, sValue becomes "5". Any exception, such as a node without
        /// children, leaves sValue empty.
        /// </summary>
        public virtual void Refresh()
        { try
            {   sValue = ""; //Nodę przekazany jako przodek
                sValue = oNodeVar.LastChild.InnerText;
                if (sValue == null) sValue = "";
            }
            catch { }
        }
        public override string ToString()
        {
            return sValue;
        }
        /// <summary>
        /// Returns null for anything that is not a var element with both name and type attributes,
        /// including converter nodes and unknown types, so callers must check for null.
        /// </summary>
        static public cParametr Create(XmlNode oNode)
        {
            XmlAttribute oAttrName = oNode.Attributes["name"];
            XmlAttribute oAttrType = oNode.Attributes["type"];
            if (oNode.Name == "converter")
                return null;
            else
            if (oNode.Name != "var")
                return null;
            else
                if (oAttrName == null || oAttrType == null) return null;
                else
                {
                    // Each type name maps to one subclass, whose constructor parses the current
                    // value immediately.
                    switch (oAttrType.InnerText)
                    {
                        case "string": return new cStringParam(oNode);
                        case "integer": return new cIntegerParam(oNode);
                        case "date": return new cDateParam(oNode);
                        case "time": return new cTimeParam(oNode);
                        case "datetime": return new cDateTimeParam(oNode);
                        case "inttype": return new cIntTypeParam(oNode);
                        case "boolean": return new cBooleanParam(oNode);
                        case "timeduration": return new cTimeDurationParam(oNode);
                        case "enum": return new cEnumParam(oNode);
                        case "convertable": return new cConvertableParam(oNode);
                        default: return null;
                    };

                }
        }
        /// <summary>
        /// Checks only the first prop child. Returns true when its name attribute is locked and its
        /// text is t. A missing prop or name attribute throws inside the try and yields false.
        /// </summary>
        protected bool IsLocked(XmlNode oNode)
        {
            try
            {   XmlNode oProp = oNode["prop"];
                if (oNode["prop"].Attributes["name"].InnerText == "locked")
                {   if (oNode["prop"].InnerText == "t") return true;
                }
                return false;
            }
            catch { return false; }
        }
        /// <summary>
        /// Builds a standalone copy of the ancestor chain of oNodeVar. Each element is
        /// shallow-cloned with its attributes and no siblings, and sValue becomes the innermost
        /// element's text. For root, dev id=1, var name=x, the result is root containing dev
        /// containing var, whose text is sValue.
        /// </summary>
        public virtual XmlNode Get_XML()
        {   //tworzenie ścieżki do zmiennej
            XmlNode oChildNode = oNodeVar;
            Stack<XmlNode> oPathStack = new Stack<XmlNode>();
            while (oChildNode != null && oChildNode.Name != "#document")
            {   oPathStack.Push(oChildNode.CloneNode(false));
                oChildNode = oChildNode.ParentNode;
            }

            XmlDocument oXmlDocument = new XmlDocument();
            // Requires a non-null oNodeVar, since Pop on an empty stack throws
            // InvalidOperationException.
            XmlNode oVarNode = oXmlDocument.ImportNode(oPathStack.Pop(), false);
            XmlNode oRootNode = oVarNode;
            // Stack enumeration runs from top to bottom, outer to inner, so each clone nests in
            // the one before it.
            foreach (XmlNode oPathElemNode in oPathStack)
            {   XmlNode oOldPathElemNode = oXmlDocument.ImportNode(oPathElemNode, false);
                oVarNode.AppendChild(oOldPathElemNode);
                oVarNode = oOldPathElemNode;
            }
            oVarNode.InnerText = sValue;
            return oRootNode;
        }
    }
    /// <summary>
    /// Value stored as an integer in thousandths and shown with two decimals.
    /// </summary>
    public class cConvertableParam : cParametr
    {
        public float fValue;
        public int iValue;
        public cConvertableParam(XmlNode oNode)
            : base(oNode)
        { Refresh(oNodeVar); }

        /// <summary>
        /// Text 23456 gives iValue 23456, fValue 23.456 and sValue "23.46", using the current
        /// culture's decimal separator. Scaled values outside the open range -100 to 1200 show as
        /// ----. Non-numeric text throws before iValue is assigned, leaving sValue empty, fValue 0
        /// and iValue unchanged. bValueOk is not touched here.
        /// </summary>
        public override void Refresh(XmlNode oNode)
        {   try
            {   sValue = "";
                fValue = 0;
                oNodeVar = oNode;
                iValue = Convert.ToInt32(oNode.LastChild.InnerText);
                fValue = (iValue/1000.0f);
                if (fValue > -100 && fValue < 1200)
                    sValue = String.Format("{0:0.00}",fValue);
                else sValue = "----";
            }
            catch { }
        }
        public override void Change_Parametr()
        {
            FormConvertable oFormConvertable = new FormConvertable(this);
            oFormConvertable.ShowDialog();
        }
        /// <summary>
        /// Reads the max prop as an integer, or returns 0 when there is none; non-numeric text
        /// throws.
        /// </summary>
        public int GetMax()
        {   XmlNode oNode = oNodeVar.SelectSingleNode("prop [@name='max']");
            if (oNode != null) return Convert.ToInt32(oNode.InnerText);
            return 0;
        }
        /// <summary>
        /// Same as GetMax, for the min prop.
        /// </summary>
        public int GetMin()
        {   XmlNode oNode = oNodeVar.SelectSingleNode("prop [@name='min']");
            if (oNode != null) return Convert.ToInt32(oNode.InnerText);
            return 0;
            }
        }


        public class cBooleanParam : cParametr
    {
        public cBooleanParam(XmlNode oNode)
            : base(oNode)
        { Refresh(oNode); }

        /// <summary>
        /// Maps t to true and f to false and marks the value valid. Any other text is kept
        /// unchanged and leaves bValueOk as it was. A node with no children throws here, since
        /// there is no try.
        /// </summary>
        public override void Refresh(XmlNode oNode)
        {
            oNodeVar = oNode;
            sValue = oNode.LastChild.InnerText;
            if (sValue == null)
            {   bValueOk = false; }
            else
            {   if (sValue == "f") { sValue = "false"; bValueOk = true; }
                if (sValue == "t") { sValue = "true"; bValueOk = true; }
            }
        }
        /// <summary>
        /// Shows the translated words for yes and no; other text passes through unchanged.
        /// </summary>
        public override string ToString()
        {   if (sValue == "true") return Translate.Tr("Tak");
            else if (sValue == "false") return Translate.Tr("Nie");
            else return sValue;
        }
        public override void Change_Parametr()
        {   FormBool oFormBool = new FormBool(this);
            oFormBool.ShowDialog();
        }
    }
    public class cEnumParam : cParametr
    {   public Dictionary<string, string> oDictionary2 = new Dictionary<string, string>();
        
        /// <summary>
        /// Maps each i child's value attribute to its name attribute. Children with another name or
        /// a missing attribute are skipped, and a repeated value makes Dictionary.Add throw.
        /// </summary>
        public cEnumParam(XmlNode oNode) 
            : base(oNode)
        {
            //pobierz listę  enumeratorów
            XmlNodeList oNodeList = oNodeVar.ChildNodes;
            foreach (XmlNode oNodesChild in oNodeList)
            {
                if (oNodesChild.Name != "i") { continue; }
                XmlAttribute oAttrName = oNodesChild.Attributes["name"];
                XmlAttribute oAttrValue = oNodesChild.Attributes["value"];
                if (oAttrName == null || oAttrValue == null) { continue; }
                oDictionary2.Add(oAttrValue.InnerText, oAttrName.InnerText);
            }
            Refresh(oNode);
        }
        /// <summary>
        /// Looks up the last child's text as a key. On a miss, TryGetValue sets sValue to null,
        /// which becomes empty text with bValueOk false. With an i child named Off with value 0 and
        /// last-child text 0, sValue becomes Off.
        /// </summary>
        public override void Refresh(XmlNode oNode) 
        {
            oNodeVar = oNode;
            sValue = oNode.LastChild.InnerText;
            oDictionary2.TryGetValue(sValue, out sValue);
            bValueOk = true;
            if (sValue == null)
            {
                sValue = "";
                bValueOk = false;
            }
        }
        public override void Change_Parametr()
        {
            FormEnum oFormEnum = new FormEnum(this);
            oFormEnum.ShowDialog();
        }
        public override string ToString()
        {
            return Translate.TranslateText(sValue, Translate.eLang, Translate.eLanguages.English);
        }
    }
    public class cStringParam : cParametr
    {
        public cStringParam(XmlNode oNode): base(oNode)
            { Refresh(oNode); }

        public override void Change_Parametr()
        {
            FormString oFormString = new FormString(this);
            oFormString.ShowDialog();
        }

        /// <summary>
        /// Maximum from the max prop, or 0 when absent.
        /// </summary>
        public int GetMax()
        {
            XmlNode oNode = oNodeVar.SelectSingleNode("prop [@name='max']");
            if (oNode != null) return Convert.ToInt32(oNode.InnerText);
            return 0;
        }

    }
    /// <summary>
    /// Keeps the base Refresh and the empty Change_Parametr, so clicking it opens no dialog and
    /// bValueOk stays false.
    /// </summary>
    public class cIntTypeParam: cParametr
    {
        public cIntTypeParam(XmlNode oNode) : base(oNode)
            { Refresh(oNode); }
    }
    public class cIntegerParam : cParametr
    {
        public cIntegerParam(XmlNode oNode) : base(oNode)
            { Refresh(oNode); }

        public override void Change_Parametr()
        {
            FormInteger oFormInteger = new FormInteger(this);
            oFormInteger.ShowDialog();
        }

    }
    public class cDateParam : cParametr
    {
        public DateTime oDate;
        public cDateParam(XmlNode oNode) : base(oNode)
            { Refresh(oNode);}

        /// <summary>
        /// Needs year, month and day children. A missing element, non-numeric text or an impossible
        /// date such as month 13 ends in the catch with empty text and bValueOk false. On success,
        /// the last child's text is replaced by the short date in the current culture.
        /// </summary>
        public override void Refresh(XmlNode oNode)
        {   try
            {   oNodeVar = oNode;
                sValue = oNode.LastChild.InnerText;
                int iYear = Convert.ToInt32(oNodeVar["year"].InnerText);
                int iMonth = Convert.ToInt32(oNodeVar["month"].InnerText);
                int iDay = Convert.ToInt32(oNodeVar["day"].InnerText);
                oDate = new DateTime(iYear, iMonth, iDay);
                sValue = oDate.ToShortDateString();
                bValueOk = true;
            }
            catch
            {   sValue = "";
                bValueOk = false;
            }
        }
        public override void Change_Parametr()
        {
            FormDate oFormDate = new FormDate(this);
            oFormDate.ShowDialog();
        }
    }
    public class cTimeDurationParam : cParametr
    {
        /// <summary>
        /// Components are kept as the raw strings from the XML, so the dialog and Get_XML use them
        /// unchanged.
        /// </summary>
        public string sDays;
        public string sHours;
        public string sMins;
        public string sSecs;
        public string sMsecs;
        /// <summary>
        /// True when the step prop's secs is 1.
        /// </summary>
        public bool bSecs = false;
        /// <summary>
        /// Minute-only mode: seconds are left out of the display and hidden in the dialog.
        /// </summary>
        public bool bMin = false;
        public cTimeDurationParam(XmlNode oNode)
            : base(oNode)
            { Refresh(oNode); }

        /// <summary>
        /// The step prop is read from the previously bound node before oNodeVar is replaced; in the
        /// constructor both are the same node. bMin is set when the step's mins is 1 or its secs is
        /// 30. The local sMins hides the field only inside this block, and a step prop lacking secs
        /// or mins throws into the catch. If a later node has no step prop, both flags keep their
        /// old values. Days 1, hours 2, mins 3, secs 4 display as "1d 2h 3m 4s ", and with bMin as
        /// "1d 2h 3m ".
        /// </summary>
        public override void Refresh(XmlNode oNode)
        {   try
            {   XmlNode oStepNode = oNodeVar.SelectSingleNode("prop [@name='step']");
                if (oStepNode != null)
                {   string sStep = oStepNode["secs"].InnerText;
                    if (sStep != null && sStep == "1") bSecs = true; else bSecs = false;
                    string sMins = oStepNode["mins"].InnerText;
                    if (sMins != null && (sMins == "1"||sStep == "30") ) bMin = true; else bMin = false;
                }
                oNodeVar = oNode;
                sDays = oNodeVar["days"].InnerText;
                sHours = oNodeVar["hours"].InnerText;
                sMins = oNodeVar["mins"].InnerText;
                sSecs = oNodeVar["secs"].InnerText;
                sMsecs = oNodeVar["msecs"].InnerText;
                sValue = sDays + "d " + sHours + "h " + sMins + "m ";
                if (!bMin)
                    sValue = sValue + sSecs + "s ";
                bValueOk = true;
            }
            catch
            {   sValue = "";
                bValueOk = false;
            }
        }
        public override void Change_Parametr()
        {
            FormTimeDuration oFormTimeDuration = new FormTimeDuration(this);
            oFormTimeDuration.ShowDialog();
        }
        /// <summary>
        /// Uses the same ancestor chain as the base, but instead of text the innermost element gets
        /// msecs, secs, mins, hours and days children from the stored strings; FormTimeDuration
        /// builds the same shape from its spinners.
        /// </summary>
        public override XmlNode Get_XML()
        {   //tworzenie ścieżki do zmiennej
            XmlNode oChildNode = oNodeVar;
            Stack<XmlNode> oPathStack = new Stack<XmlNode>();
            while (oChildNode != null && oChildNode.Name != "#document")
            {   oPathStack.Push(oChildNode.CloneNode(false));
                oChildNode = oChildNode.ParentNode;
            }
            XmlDocument oXmlDocument = new XmlDocument();
            XmlNode oVarNode = oXmlDocument.ImportNode(oPathStack.Pop(), false);
            XmlNode oRootNode = oVarNode;
            foreach (XmlNode oPathElemNode in oPathStack)
            {   XmlNode oOldPathElemNode = oXmlDocument.ImportNode(oPathElemNode, false);
                oVarNode.AppendChild(oOldPathElemNode);
                oVarNode = oOldPathElemNode;
            }
            XmlNode oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "msecs", "");
            oElemSec.InnerText = sMsecs;
            oVarNode.AppendChild(oElemSec);

            oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "secs", "");
            oElemSec.InnerText = sSecs;
            oVarNode.AppendChild(oElemSec);

            oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "mins", "");
            oElemSec.InnerText = sMins;
            oVarNode.AppendChild(oElemSec);

            oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "hours", "");
            oElemSec.InnerText = sHours;
            oVarNode.AppendChild(oElemSec);

            oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "days", "");
            oElemSec.InnerText = sDays;
            oVarNode.AppendChild(oElemSec);

            return oRootNode;
        }
    }
    /// <summary>
    /// Has no Change_Parametr override, so it opens no dialog, and its Refresh never sets bValueOk.
    /// </summary>
    class cTimeParam : cParametr
    {
        private DateTime oTime;
        public cTimeParam(XmlNode oNode) : base(oNode)
            { Refresh(oNode); }

        /// <summary>
        /// Hours must be 0–23 and minutes and seconds 0–59; otherwise the DateTime constructor
        /// throws and the text is left empty. Only the time part of the value is shown, as a short
        /// time in the current culture.
        /// </summary>
        public override void Refresh(XmlNode oNode)
        {   try
            {   oNodeVar = oNode;
                int iHour = Convert.ToInt32(oNodeVar["hour"].InnerText);
                int iMin = Convert.ToInt32(oNodeVar["min"].InnerText);
                int iSec = Convert.ToInt32(oNodeVar["sec"].InnerText);
                oTime = new DateTime(1, 1, 1, iHour, iMin, iSec);
                sValue = oTime.ToShortTimeString();
            }
            catch
            { sValue = ""; }
        }
    }
    public class cDateTimeParam : cParametr
    { 
        public DateTime oDateTime;
        public cDateTimeParam(XmlNode oNode) : base(oNode)
        { Refresh(oNode); }

        /// <summary>
        /// All six children are required; any failure leaves empty text, bValueOk false and
        /// oDateTime at its previous value. The text comes from DateTime.ToString in the current
        /// culture.
        /// </summary>
        public override void Refresh(XmlNode oNode)
        {   try
            {   sValue = "";
                oNodeVar = oNode;
                int iYear = Convert.ToInt32(oNodeVar["year"].InnerText);
                int iMonth = Convert.ToInt32(oNodeVar["month"].InnerText);
                int iDay = Convert.ToInt32(oNodeVar["day"].InnerText);
                int iHour = Convert.ToInt32(oNodeVar["hour"].InnerText);
                int iMin = Convert.ToInt32(oNodeVar["min"].InnerText);
                int iSec = Convert.ToInt32(oNodeVar["sec"].InnerText);
                oDateTime = new DateTime(iYear, iMonth, iDay, iHour, iMin, iSec);
                sValue = oDateTime.ToString();
                bValueOk = true;
            }
            catch {
                sValue = "";
                bValueOk = false;
            }
        }
        public override void Change_Parametr()
        {
            FormDateTime oFormDateTime  = new FormDateTime(this);
            oFormDateTime.ShowDialog();
        }
        /// <summary>
        /// Writes oDateTime's parts as year, month, day, hour, min and sec children without zero
        /// padding, so nine o'clock is sent as 9. If no parse has ever succeeded, these are the
        /// default DateTime parts: 1, 1, 1, 0, 0, 0.
        /// </summary>
        public override XmlNode Get_XML()
        {   //tworzenie ścieżki do zmiennej
            XmlNode oChildNode = oNodeVar;
            Stack<XmlNode> oPathStack = new Stack<XmlNode>();
            while (oChildNode != null && oChildNode.Name != "#document")
            {   oPathStack.Push(oChildNode.CloneNode(false));
                oChildNode = oChildNode.ParentNode;
            }
            XmlDocument oXmlDocument = new XmlDocument();
            XmlNode oVarNode = oXmlDocument.ImportNode(oPathStack.Pop(), false);
            XmlNode oRootNode = oVarNode;
            foreach (XmlNode oPathElemNode in oPathStack)
            {   XmlNode oOldPathElemNode = oXmlDocument.ImportNode(oPathElemNode, false);
                oVarNode.AppendChild(oOldPathElemNode);
                oVarNode = oOldPathElemNode;
            }
            XmlNode oElem = oXmlDocument.CreateNode(XmlNodeType.Element, "year", "");
            oElem.InnerText = oDateTime.Year.ToString();
            oVarNode.AppendChild(oElem);

            oElem = oXmlDocument.CreateNode(XmlNodeType.Element, "month", "");
            oElem.InnerText = oDateTime.Month.ToString();
            oVarNode.AppendChild(oElem);

            oElem = oXmlDocument.CreateNode(XmlNodeType.Element, "day", "");
            oElem.InnerText = oDateTime.Day.ToString();
            oVarNode.AppendChild(oElem);

            oElem = oXmlDocument.CreateNode(XmlNodeType.Element, "hour", "");
            oElem.InnerText = oDateTime.Hour.ToString();
            oVarNode.AppendChild(oElem);

            oElem = oXmlDocument.CreateNode(XmlNodeType.Element, "min", "");
            oElem.InnerText = oDateTime.Minute.ToString();
            oVarNode.AppendChild(oElem);

            oElem = oXmlDocument.CreateNode(XmlNodeType.Element, "sec", "");
            oElem.InnerText = oDateTime.Second.ToString();
            oVarNode.AppendChild(oElem);

            return oRootNode;
        }
    }
}
