/*
 * Translates interface text between Polish and English using a record table loaded once from the
 * Lang resource. A text is matched either by its source-language wording or, when it starts with a
 * bracketed key such as [key], by the record's name attribute. Trailing spaces and one final
 * punctuation mark are cut off before the lookup and added back afterwards. When no record
 * matches, the input comes back unchanged. TranslateControl applies this to a control tree, to
 * combo box items and to tool strip items.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Imaging;
using System.Resources;

namespace Logger
{
    public static class Translate
    {
        public enum eLanguages { Polish, English };

        /// <summary>
        /// Target language used by Tr.
        /// </summary>
        public static eLanguages eLang = eLanguages.Polish;

        public static XmlDocument oXmlDocument;

        /// <summary>
        /// Runs before the first use of the class; if the resource is not valid XML, the type
        /// initializer fails and every later use of Translate throws TypeInitializationException.
        /// </summary>
        static Translate()
        {
            oXmlDocument = new XmlDocument();
            oXmlDocument.LoadXml (Properties.Resources.Lang);
        }

        public static string FindText(string sTekst, eLanguages eLangTo, eLanguages eLangFrom, string sNazwa)
        {
            string sLang1 = GetSymbol(eLangFrom);
            string sLang2 = GetSymbol(eLangTo);

            string xpath_string = "";

            string sQuoted = QuoteXPath (sNazwa == "" ? sTekst : sNazwa);

            if (sQuoted == null)
                return sTekst;

            if (sNazwa == "")
                xpath_string = "//records/record[" + sLang1 + "="
                    + sQuoted + " and not(@name)] /" + sLang2;
            else
                xpath_string = "//records/record[@name=" + sQuoted + "]/" + sLang2; 

            XmlNode oNode = oXmlDocument.SelectSingleNode (xpath_string);

            if (oNode == null)
                return sTekst;

            return oNode.InnerText;
        }

        /// <summary>
        /// XPath 1.0 literals have no escape, so the value goes in single quotes, or in double
        /// quotes if it contains a single quote; Don't becomes "Don't". A value containing both
        /// gets null, and FindText then returns the text untranslated.
        /// </summary>
        static string QuoteXPath (string sValue)
        {
            if (sValue == null)
                return "''";

            if (!sValue.Contains ("'"))
                return "'" + sValue + "'";

            if (!sValue.Contains ("\""))
                return "\"" + sValue + "\"";

            return null;
        }

        /// <summary>
        /// Gives the child element name for each language; any other value yields the string null.
        /// </summary>
        static string GetSymbol (eLanguages eLang)
        {
            switch (eLang)
            {
                case eLanguages.Polish: return "PL";
                case eLanguages.English: return "EN";
            }
            return "null";
        }

        public static string Tr(string sTekst)
        {
            return TranslateText(sTekst, eLang);
        }
        
        /// <summary>
        /// Texts of two characters or fewer are returned as they are. Otherwise the ending is cut
        /// first and the key second: for [k]Save: the key k is looked up and : is appended to its
        /// translation.
        /// </summary>
        public static string TranslateText(string sTekst, eLanguages eLangTo,
            eLanguages eLangFrom = eLanguages.Polish)
        {
            string sEndString = "";

            if (sTekst == null || sTekst.Length <= 2) // Brak znaków
                return sTekst;

            sEndString = GetEndString (ref sTekst);
            string sName = GetName (ref sTekst);

            return FindText(sTekst, eLangTo, eLangFrom, sName) + sEndString;
        } 

        /// <summary>
        /// An empty pair, as in []Save, yields an empty name, so FindText falls back to matching
        /// the remaining text.
        /// </summary>
        public static string GetName(ref string sTekst)
        {
            //Wyciąga z tekstu nazwę symbolu tłumaczenia
            //Symbol tłumaczenia powinien być otoczony znakami "[" i "]"

            if (sTekst == null || sTekst.Length < 3)
                return "";

            if (sTekst.Substring (0, 1) != "[") // "[" Pierwszy znak tekstu
                return "";

            int iIndex = sTekst.IndexOf ("]", 1);

            if (iIndex == -1) // Brak "]"
                return "";

            string sName = sTekst.Substring (1, iIndex - 1);
            sTekst = sTekst.Substring (iIndex + 1);

            return sName;
        }

        /// <summary>
        /// Cuts trailing spaces, then at most one of : . ! ?, and returns what was cut in its
        /// original order; at least two characters always remain. For example, Wait?! loses only
        /// the !, so Wait? is looked up, and Hello! followed by a space leaves Hello with the tail
        /// ! and the space.
        /// </summary>
        public static string GetEndString(ref string sTekst)
        {
            // Wycina znaki ? ! . : z końca wyrazu
            // blablabla: --> blablabla [:]

            if (sTekst == null || sTekst.Length < 3) // Minimum są 3 znaki
                return "";

            string sEndString = "";
            
            while (sTekst.Length > 2)
            {
                string sOneChar = sTekst.Substring (sTekst.Length - 1);

                if (sOneChar == " ")
                {
                    sEndString = sEndString.Insert (0, sOneChar);
                    sTekst = sTekst.Substring (0, sTekst.Length - 1);
                }
                else
                {
                    if (sOneChar == ":" || sOneChar == "." || sOneChar == "!" || sOneChar == "?")
                    {
                        sEndString = sEndString.Insert (0, sOneChar);
                        sTekst = sTekst.Substring (0, sTekst.Length - 1);
                    }

                    return sEndString;
                }
            }

            // Reached only when spaces shrink the text to two chars; the removed spaces are the tail.
            return sEndString;
        }

        /// <summary>
        /// Translates the visible texts of a control tree in place, testing types in order.
        /// ComboBox items are translated but not the combo box's own Text. ToolStrip is tested
        /// before Control because tool strip items are not in the Controls collection and are
        /// reached only through Items. Menu items also recurse into their drop-down items. Tool
        /// strip items that are neither buttons nor menu items, such as labels, keep their text.
        /// </summary>
        public static void TranslateControl(object oObject, eLanguages eLangTo,
            eLanguages eLangFrom = eLanguages.Polish)
        {
            if (oObject as string != null)
            {
                string sTekst = oObject as string;
                oObject = TranslateText(sTekst, eLangTo, eLangFrom);
            }

            if (oObject as ComboBox != null)
            {
                ComboBox oComboBox = oObject as ComboBox;

                for (int i = 0; i < oComboBox.Items.Count; i++)
                {
                    string sTekst = oComboBox.Items[i] as string;
                    if (sTekst != null)
                        oComboBox.Items[i] = TranslateText(sTekst, eLangTo, eLangFrom);
                }
            }
            else
            if (oObject as ToolStrip != null)
            {
                ToolStrip oToolStrip = oObject as ToolStrip;

                oToolStrip.Text = TranslateText(oToolStrip.Text, eLangTo, eLangFrom);

                foreach (ToolStripItem oControl in oToolStrip.Items)
                {
                    TranslateControl (oControl, eLangTo, eLangFrom);
                }
                
                return;
            }
            else
            if (oObject as ToolStripButton != null)
            {
                ToolStripButton oToolStripButton = oObject as ToolStripButton;

                oToolStripButton.Text = TranslateText(oToolStripButton.Text, eLangTo, eLangFrom);

                return;
            }
            else
            if (oObject as MenuStrip != null)
            {
                MenuStrip oMenuStrip = oObject as MenuStrip;

                foreach (ToolStripItem oControl in oMenuStrip.Items)
                {
                    TranslateControl(oControl, eLangTo, eLangFrom);
                }
            }
            else
            if (oObject as ToolStripMenuItem != null)
            {
                ToolStripMenuItem oToolStripMenuItem = oObject as ToolStripMenuItem;

                oToolStripMenuItem.Text = TranslateText(oToolStripMenuItem.Text, eLangTo, eLangFrom);

                foreach (ToolStripItem oControl in oToolStripMenuItem.DropDown.Items)
                {
                    TranslateControl (oControl, eLangTo, eLangFrom);
                }

                return;
            }
            else
            if (oObject as Control != null)
            {
                Control control = oObject as Control;

                control.Text = TranslateText(control.Text, eLangTo, eLangFrom);

                foreach (Control oControl in control.Controls)
                    TranslateControl (oControl, eLangTo, eLangFrom);
            }
        }
    }
}
