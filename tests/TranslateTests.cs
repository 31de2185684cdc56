/*
 * Checks Translate against its shared XML dictionary: a record added at runtime, the [name] form,
 * kept tails, lookup from English, text it does not know, and a menu walk past a separator.
 */
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Logger.Tests
{
    public class TranslateTests
    {
        [Fact]
        public void LookupKeepsTheTailUsesTheNameFormAndLeavesUnknownText()
        {
            // The record is appended to the shared document, so it stays there for the rest of the
            // run.
            XmlNode oRecord = Translate.oXmlDocument.CreateElement("record");
            oRecord.InnerXml = "<PL>Okno</PL><EN>Window</EN>";
            ((XmlElement)oRecord).SetAttribute("name", "tytul");
            Translate.oXmlDocument.DocumentElement.AppendChild(oRecord);

            Assert.Equal("Warning!", Translate.TranslateText("Uwaga!", Translate.eLanguages.English));
            Assert.Equal("File: ", Translate.TranslateText("Plik: ", Translate.eLanguages.English));
            // [tytul] picks the record by name whatever text follows, and the ': ' tail is kept.
            Assert.Equal("Window: ", Translate.TranslateText("[tytul]Cokolwiek: ", Translate.eLanguages.English));
            // Plain Okno comes back unchanged although the added record holds it, so that record
            // is reached only by its name.
            Assert.Equal("Okno", Translate.TranslateText("Okno", Translate.eLanguages.English));
            Assert.Equal("Zatrzymany", Translate.TranslateText("Stopped", Translate.eLanguages.Polish, Translate.eLanguages.English));
            Assert.Equal("Nieznany tekst.", Translate.TranslateText("Nieznany tekst.", Translate.eLanguages.English));
        }

        [Fact]
        public void MenuWithASeparatorIsTranslatedPastIt()
        {
            ToolStripMenuItem oMenu = new ToolStripMenuItem("Plik");
            // The separator at index 0 comes before the text item, which must still be translated.
            oMenu.DropDownItems.Add(new ToolStripSeparator());
            oMenu.DropDownItems.Add("Uwaga!");

            Translate.TranslateControl(oMenu, Translate.eLanguages.English);

            Assert.Equal("File", oMenu.Text);
            Assert.Equal("Warning!", oMenu.DropDownItems[1].Text);
        }
    }
}
