/*
 * Edits a date parameter. Save rewrites the var node of the parameter's XML with year, month and
 * day child elements and sends the whole tree through SendXml.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Logger;

namespace DeviseReport
{
    /// <summary>
    /// Zmiana daty; wysyła dzieci year, month i day.
    /// </summary>
    public class FormDate : FormParametr
    {
        private DateTimePicker dateTimePickerValue = new DateTimePicker();
        private cDateParam oDateParam;

        public FormDate(cDateParam oDateParam) : base(oDateParam)
        {
            this.oDateParam = oDateParam;
            dateTimePickerValue.Format = DateTimePickerFormat.Short;
            dateTimePickerValue.Value = oDateParam.oDate;
        }

        protected override Control GetInput()
        {
            return dateTimePickerValue;
        }

        protected override void Save()
        {
            XmlNode oRootNode = oDateParam.Get_XML();
            // descendant-or-self matches the root itself when it is the var element, and otherwise
            // the first var below it.
            XmlNode oVarNode = oRootNode.SelectSingleNode("descendant-or-self::var");
            DateTime oDate = dateTimePickerValue.Value;

            // Clearing InnerText removes the var's old children and text, so the new elements do
            // not end up next to the previous value.
            oVarNode.InnerText = "";
            AddElement(oVarNode, "year", oDate.Year);
            AddElement(oVarNode, "month", oDate.Month);
            AddElement(oVarNode, "day", oDate.Day);

            SendXml(oRootNode);
        }

        private static void AddElement(XmlNode oVarNode, string sName, int iValue)
        {
            XmlNode oElem = oVarNode.OwnerDocument.CreateNode(XmlNodeType.Element, sName, "");
            // Numbers are written without leading zeros, so month 3 is sent as "3".
            oElem.InnerText = iValue.ToString();
            oVarNode.AppendChild(oElem);
        }
    }
}
