/*
 * Builds a log export dialog that writes the logs of the assigned File either as a plain text file
 * or as a PDF table with a header and footer on every page. Its options are loaded from the
 * current user's registry key when the form loads and written back when it closes.
 * checkBox_CheckedChanged turns the file-name options into sNazwapliku and the PDF/TXT choice, and
 * buttonSave_Click reads both to pick a path and the generator. GenerateHeader and GenerateFooter
 * supply the text for both output formats, and both cut the custom text boxes to MAX_LINES lines
 * as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Linq;
using Microsoft.Win32;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using PdfSharpCore;
using PdfSharpCore.Pdf;
using PdfSharpCore.Drawing;
using PdfSharpCore.Drawing.Layout;

namespace Logger
{
    public partial class FormSave : Form
    {
        /// <summary>
        /// Must be assigned before the form loads: FormSave_Load, the CheckedChanged handlers and
        /// every generator dereference it without a null check.
        /// </summary>
        public File      oFile      = null;
        public MainForm  oMainForm  = null;

        /// <summary>
        /// Suggested file name with extension, rebuilt by checkBox_CheckedChanged and possibly
        /// stripped of invalid characters by buttonSave_Click before it seeds the save dialog.
        /// </summary>
        private string   sNazwapliku = "";
        /// <summary>
        /// Set together with sNazwapliku; true selects GeneratePdf and the pdf filter, false
        /// selects GenerateTxt.
        /// </summary>
        private bool     bWybranyPlikPdf;
        const  int       MAX_LINES = 4;             //Max. liczba linii w parametrach

        public FormSave()
        {
            // Translation walks the controls created here, so it has to come after
            // InitializeComponent.
            InitializeComponent();
            Translate.TranslateControl( this, Translate.eLang, Translate.eLanguages.Polish );
        }

        private void FormSave_Load(object sender, EventArgs e)
        {           
            // CreateSubKey opens the key or creates it on first run, so the reads below fall back
            // to their string defaults when no value exists yet.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ZallaNo"))
            {
                // Values written on close are booleans converted to "True"/"False" strings, which
                // Convert.ToBoolean parses back. Setting Checked on the wired controls raises
                // checkBox_CheckedChanged during loading, which is another reason oFile must
                // already be set.
                radioButtonFilePdf  .Checked = Convert.ToBoolean(key.GetValue("FilePdf",   "true" )); ;
                radioButtonFileTxt  .Checked = Convert.ToBoolean(key.GetValue("Filetxt",   "false")); ;
                checkBoxFileName    .Checked = Convert.ToBoolean(key.GetValue("FileName",  "true" ));  
                checkBoxFileSerial  .Checked = Convert.ToBoolean(key.GetValue("FileSerial","true" )); 
                checkBoxFileDate    .Checked = Convert.ToBoolean(key.GetValue("FileDate",  "true" ));  
                checkBoxUserName    .Checked = Convert.ToBoolean(key.GetValue("UserName",  "true" ));  
                checkBoxHeader      .Checked = Convert.ToBoolean(key.GetValue("bHeader",   "true" ));  
                // A missing value yields the empty default, so the text box starts empty rather
                // than null.
                textBoxHeader       .Text    = (string)          key.GetValue("Header",   ""     );  
                checkBoxName        .Checked = Convert.ToBoolean(key.GetValue("Name",      "true" ));  
                checkBoxSerial      .Checked = Convert.ToBoolean(key.GetValue("Serial",    "true" ));  
                checkBoxDate        .Checked = Convert.ToBoolean(key.GetValue("Date",      "true" ));  
                checkBoxPeriod      .Checked = Convert.ToBoolean(key.GetValue("Period",    "true" ));  
                checkBoxSaveDate    .Checked = Convert.ToBoolean(key.GetValue("SaveDate",  "true" ));  
                checkBoxFooter      .Checked = Convert.ToBoolean(key.GetValue("bFooter",   "true" ));  
                textBoxFooter       .Text    = (string)          key.GetValue("Footer",   ""     );  
            }      
            // Called directly so the file name is built even when no loaded value changed a
            // Checked state and no event fired.
            checkBox_CheckedChanged( null, null );
        }

        private void FormSave_FormClosed( object sender, FormClosedEventArgs e )
        {
            // Runs however the form closes, including after a successful save, so every option is
            // kept for the next time the dialog opens.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ZallaNo"))
            {
                key.SetValue("FilePdf"    , radioButtonFilePdf .Checked ); 
                key.SetValue("Filetxt"    , radioButtonFileTxt .Checked ); 
                key.SetValue("FileName"   , checkBoxFileName   .Checked );  
                key.SetValue("FileSerial" , checkBoxFileSerial .Checked );  
                key.SetValue("FileDate"   , checkBoxFileDate   .Checked ); 
                key.SetValue("UserName"   , checkBoxUserName   .Checked ); 
                key.SetValue("bHeader"    , checkBoxHeader     .Checked ); 
                // The header text is trimmed to MAX_LINES in the text box itself before being
                // stored, so the registry never holds more lines than the export uses.
                RemoveLines(textBoxHeader, MAX_LINES);
                key.SetValue("Header"     , textBoxHeader .Text    );    
                key.SetValue("Name"       , checkBoxName       .Checked );  
                key.SetValue("Serial"     , checkBoxSerial     .Checked );  
                key.SetValue("Date"       , checkBoxDate       .Checked );  
                key.SetValue("Period"     , checkBoxPeriod     .Checked );  
                key.SetValue("SaveDate"   , checkBoxSaveDate   .Checked );  
                key.SetValue("bFooter"    , checkBoxFooter     .Checked );
                RemoveLines(textBoxFooter, MAX_LINES);
                key.SetValue("Footer"     , textBoxFooter      .Text    );  
            }
        }

        private void RemoveLines(TextBox oTextBox, int MaxLines)
        {
            List<string> oList = oTextBox.Lines.ToList();
            if (oList.Count > MaxLines)
            {
                List<string> listTmp = oList.GetRange(0, MaxLines);
                oTextBox.Lines = listTmp.ToArray();
            }
        }

        private void textBox_KeyPress( object sender, KeyPressEventArgs e )
        {           
            
        }

        /// <summary>
        /// Also wired to both radio buttons, so any file-name option change rebuilds the name shown
        /// in the read-only path box.
        /// </summary>
        private void checkBox_CheckedChanged( object sender, EventArgs e )
        {
            sNazwapliku = "";
            // Each selected part is followed by a space; with only name "Logger" and serial "123"
            // selected this gives "Logger 123 ", which Trim below reduces to "Logger 123".
            if (checkBoxFileName    .Checked  ) sNazwapliku = sNazwapliku + oFile.sLoggerName   + " ";
            if (checkBoxFileSerial  .Checked  ) sNazwapliku = sNazwapliku + oFile.sSerialNumber + " ";
            // The time pattern uses dots rather than colons, which Windows file names do not
            // allow.
            if (checkBoxFileDate    .Checked  ) sNazwapliku = sNazwapliku + oFile.oStartDateTime.ToString("yyyy-MM-dd H.mm.ss");
			
            // With every part unchecked the translated default word becomes the name, so the
            // dialog never suggests just an extension.
            if (sNazwapliku == "")
                sNazwapliku = Tr("Plik");
            sNazwapliku = sNazwapliku.Trim();

            // The else branch covers txt and also the case where neither radio button is checked.
            if ( radioButtonFilePdf.Checked )
            {
                sNazwapliku += ".pdf";
                bWybranyPlikPdf = true;
            }
            else
            {
                sNazwapliku += ".txt";
                bWybranyPlikPdf = false;
            }

            textBoxFilePath.Text = sNazwapliku;
        }

        private void buttonSave_Click( object sender, EventArgs e )
        {   
            // brak lub zły plik !          
            DialogResult result = DialogResult.No;
            // Works on a copy so sNazwapliku only changes if the user agrees to the removal.
            string sTemp = sNazwapliku;

            sTemp = sTemp.Trim();
            char[] invalidChars = Path.GetInvalidFileNameChars();
            // Any invalid character, typically from the logger name or serial number, triggers the
            // question; answering No keeps the name unchanged and still opens the dialog.
            int i = sTemp.LastIndexOfAny( invalidChars );
            if ( i > -1 )
            {
                result = MessageBox.Show(this, Tr("W nazwie pliku znajduje się niedozwolone znaki" ) + Environment.NewLine +
                                               Tr("Czy mogę je skasować?" ),
                                               Tr("Uwaga!" ), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
            }

            if ( result == DialogResult.Yes )
            {               
                // to sprawdzamy     
                foreach (char c in invalidChars)
                {
                    // Removes every occurrence of each invalid character, so "A/B" becomes "AB".
                    i = sTemp.IndexOf( c );
                    while ( i > -1 )
                    {
                        sTemp = sTemp.Remove( i, 1 );
                        i = sTemp.IndexOf( c );
                    }
                }  
                sNazwapliku = sTemp;
            }

            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.Title         = Tr( "Zapisz logi do pliku" );
                if (bWybranyPlikPdf)
                saveFileDialog1.Filter        = "pdf files (*.pdf)|*.pdf|All files (*.*)|*.*";
                else
                saveFileDialog1.Filter        = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                saveFileDialog1.RestoreDirectory = true;
                saveFileDialog1.FilterIndex   = 0;                
                saveFileDialog1.FileName      = sNazwapliku;

                // Cancelling the dialog returns without closing, leaving the form open for another
                // try.
                if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;

                if (bWybranyPlikPdf) GeneratePdf(saveFileDialog1.FileName);
                else GenerateTxt(saveFileDialog1.FileName);
                // Reached only after the chosen generator finished, and closing triggers
                // FormSave_FormClosed, which stores the options.
                this.Close();
            
            }
            catch
            {
                // Any exception from the dialog or from writing the file lands here and keeps the
                // form open.
                MessageBox.Show(this, Tr("Próba zapisu do pliku nie powiodła się"), Tr("Wystąpił błąd!" ), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        string GenerateHeader()
        {
            string sHeader = "";

            // Each selected field becomes one line of a label, tabs and a value, ending in CRLF,
            // so the header order is fixed regardless of the order the boxes were ticked.
            if (checkBoxName    .Checked) sHeader = sHeader + Tr("Nazwa:") + "\t\t" + oFile.sLoggerName + "\r\n";
            if (checkBoxSerial  .Checked) sHeader = sHeader + Tr("Numer seryjny:") + "\t" + oFile.sSerialNumber + "\r\n";
            if (checkBoxDate    .Checked) sHeader = sHeader + Tr("Start:") + "\t\t" + oFile.oStartDateTime.ToString( )
                                                            + "\t" + Tr("Stop:") + " \t" + oFile.oStopDateTime.ToString( ) + "\r\n";
            if (checkBoxPeriod  .Checked) sHeader = sHeader + Tr("Okres:") + "\t\t" + oFile.GetTimeSpan() + "\r\n";
            if (checkBoxSaveDate.Checked) sHeader = sHeader + Tr("Data zapisu:") + "\t" + DateTime.Now.ToString()  + "\r\n";
            // The user-name option lives in the file-name group on screen but only adds this
            // header line; it is not used in the file name.
            if (checkBoxUserName.Checked) sHeader = sHeader + Tr("Użytkownik:") + "\t" + Environment.UserName  + "\r\n";
            // The blank line separates the generated fields from the free-form header text.
            sHeader += "\r\n";
            RemoveLines(textBoxHeader, MAX_LINES);
            // The free-form header is appended only when its check box is ticked, after being
            // trimmed to MAX_LINES in the box.
            if (checkBoxHeader.Checked)   sHeader = sHeader + textBoxHeader.Text + "\r\n";
			
            return sHeader;
        }

        string GenerateFooter()
        {
            // Stays empty when the footer check box is cleared, which makes the text file end with
            // blank lines only.
            string sFooter = "";
            RemoveLines(textBoxFooter, MAX_LINES);
            if (checkBoxFooter.Checked) sFooter = textBoxFooter.Text + "\n";
            return sFooter;
        }

        void GenerateTxt(string sPath)
        {
            // Creates the file or overwrites an existing one at the chosen path.
            using (StreamWriter writer = new StreamWriter(sPath))
            {
                writer.WriteLine(GenerateHeader());
                writer.WriteLine("");
                foreach (Log oLog in oFile.oLogs)
                {
                    // Each log is written via its ToString, one record per line between the header
                    // and footer blocks.
                    writer.WriteLine(oLog);

                }
                writer.WriteLine("");
                writer.WriteLine(GenerateFooter());
                writer.Close();
            }
        }

        void GeneratePdf( string sPath )
        {
            // The wait window is centred over this form and repainted right away because the
            // rendering below blocks the UI thread until the PDF is saved.
            FormWait Wait = new FormWait();
            Wait.StartPosition = FormStartPosition.Manual;
            Wait.Location = new Point(this.Left + this.Width / 2 - Wait.Width / 2, this.Top + this.Height / 2 - Wait.Height / 2);
            Wait.Show(this);
            Wait.Refresh();
            this.Refresh();

            // Create a new MigraDoc document
            Document document = new Document();

            // Add a section to the document
            Section section = document.AddSection();


            // Add a paragraph to the header
            Paragraph paragraphHeader = section.Headers.Primary.AddParagraph();
            paragraphHeader.Format.Font.Name         = "Fixedys";
            paragraphHeader.Format.Font.Size         = 10;
            paragraphHeader.Format.Alignment         = ParagraphAlignment.Left;
            paragraphHeader.Format.Borders.Bottom.Width = 0.8;
            paragraphHeader.Format.Borders.Distance  = 3;

            // Add a text
            paragraphHeader.AddText(GenerateHeader());



            PdfDocument pdfDoc     = new PdfDocument();
            // This scratch PDF page only gives a graphics object for measuring text; it is never
            // saved.
            PdfPage     pdfPage    = pdfDoc.AddPage();      // Page used only to measure the header
            XGraphics   oGraf      = XGraphics.FromPdfPage(pdfPage);
            oGraf.MUH              = PdfFontEncoding.Unicode;
            // The header text is measured to size the top margin, so a taller header pushes the
            // table down instead of overlapping it; a header measured at 60 points gives a top
            // margin of 112 points.
            XSize oksielinijki     = oGraf.MeasureString(GenerateHeader(),
                                                  new XFont( "Arial", XUnit.FromPoint(10) ),
                                                  XStringFormats.TopLeft);

            // Header size calculation
            section.PageSetup.TopMargin = oksielinijki.Height + 52;

            // Create a table
            Table table = section.AddTable();
            table.Borders.Width          = 0.4;
            table.Borders.Color          = Colors.Gray;
            table.Format.Font.Size       = 8;
            // The three columns total 250 points and start 3 cm from the left margin.
            table.Rows.LeftIndent        = Unit.FromCentimeter(3);

            // col 1
            Column col                   = table.AddColumn(Unit.FromPoint(50));
            col.Format.Alignment         = ParagraphAlignment.Center;

            // col 2
            col                          = table.AddColumn(Unit.FromPoint(120));
            col.Format.Alignment         = ParagraphAlignment.Center;

            // col 3
            col                          = table.AddColumn(Unit.FromPoint(80));
            col.Format.Alignment         = ParagraphAlignment.Center;

            // Label the rows
            Row row                      = table.AddRow();
            // Marks the label row as a heading, so MigraDoc repeats it at the top of each page the
            // table spans.
            row.HeadingFormat            = true;
            row.Shading.Color            = Colors.LightGray;
            row.BottomPadding            = 3;
            row.TopPadding               = 3;

            // Lp.
            Cell cell                    = row.Cells[0];
            cell.AddParagraph("Lp.");

            // Data i czas
            cell                         = row.Cells[1];
            cell.AddParagraph(Tr("Data"));

            // Temperatura sonda 0
            cell                         = row.Cells[2];
            cell.AddParagraph(Tr("Temperatura"));

            // Counts data rows from 1 for the shading test; the post-increment means the 2nd, 4th,
            // 6th and later even rows get the WhiteSmoke background.
            int i = 1;
            // Generate the data
            foreach (Log oLog in oFile.oLogs)
            {
                row                   = table.AddRow();

                // Numer
                cell                  = row.Cells[0];
                cell.AddParagraph(oLog.iCount.ToString());

                // Data i czas
                cell                  = row.Cells[1];
                cell.AddParagraph(oLog.oDateTime.ToString());

                // Temperatura sonda 0
                cell                  = row.Cells[2];
                // Temperatures are rounded to two decimals, so 21.456 prints as 21.46 with the
                // current culture's decimal separator.
                cell.AddParagraph(string.Format("{0:0.00}", oLog.fSensor0));


                if ( (i++ %2) == 0 )
                    row.Shading.Color = Colors.WhiteSmoke;
            }

            Paragraph paragraphFooter = section.Footers.Primary.AddParagraph();
            paragraphFooter.Format.Alignment = ParagraphAlignment.Left;
            paragraphFooter.Format.Borders.Top.Width = 0.8;
            paragraphFooter.Format.Borders.Top.Color = Colors.Blue;
            paragraphFooter.Format.Borders.Distance = 3;
            paragraphFooter.Format.Font.Size = 9;

            paragraphFooter.AddText(GenerateFooter());
            // Sixty spaces push the page counter to the right of the custom footer text on the
            // same line.
            paragraphFooter.AddSpace(60);
            paragraphFooter.AddText(Tr("Strona"));
            paragraphFooter.AddSpace(1);
            // The page and page-count fields are filled in during rendering, giving text such as
            // "1/3".
            paragraphFooter.AddPageField();
            paragraphFooter.AddText("/");
            paragraphFooter.AddNumPagesField();

            // Footer size calculation
            oksielinijki       = oGraf.MeasureString(GenerateFooter( ),
                                                  new XFont( "Arial", XUnit.FromPoint(10) ),
                                                  XStringFormats.TopLeft);
            // The bottom margin grows with the measured footer text plus a fixed allowance for the
            // border and page counter line.
            section.PageSetup.BottomMargin = oksielinijki.Height + 59;


            // Create a renderer and prepare (=layout) the document
            MigraDocCore.Rendering.PdfDocumentRenderer renderer = new MigraDocCore.Rendering.PdfDocumentRenderer(true);
            renderer.Document = document;

            renderer.RenderDocument();
            renderer.PdfDocument.Save(sPath);
            Wait.Close();
        }

        /// <summary>
        /// Draws rows directly onto a single A4 page with PdfSharpCore and saves to "Test.pdf" in
        /// the current working directory.
        /// </summary>
        public void DrawTable()
        {
            PdfDocument pdfDoc = new PdfDocument();
            pdfDoc.PageLayout = PdfPageLayout.SinglePage;
            pdfDoc.PageMode = PdfPageMode.UseOutlines;
            PdfPage page = pdfDoc.AddPage();
            page.Orientation = PageOrientation.Portrait;
            page.Size = PageSize.A4;
            page.TrimMargins.Top = 10;
            page.TrimMargins.Bottom = 10;
            page.TrimMargins.Right = 20;
            page.TrimMargins.Left = 20;
            XGraphics gfx = XGraphics.FromPdfPage(page);
            XFont headerFont = new XFont("Arial", 16, XFontStyle.Bold);
            XFont stdFont = new XFont("Arial", 10, XFontStyle.Regular);

            gfx.DrawLine(new XPen(XColors.Gray, .5), 0, 0, page.Width, 0);

            // Rows start 80 points from the top and each one moves down by its 15-point height.
            int x = 40; int y = 80;

            int i = 0;
            foreach (Log oLog in oFile.oLogs)
            {
                DrawRow(x, y, 15, oLog, gfx);
                y = y + 15;
                i++;
                // i is incremented before the test, so the loop stops after 41 rows, with the last
                // one drawn at y = 680.
                if (i > 40)
                {
                    break;
                }
            }

            pdfDoc.Save("Test.pdf");
            pdfDoc.Close();
        }

        /// <summary>
        /// Draws one row as three bordered white cells of 50, 130 and 50 points placed side by side
        /// from iX; the first cell gets a border but no text.
        /// </summary>
        public static void DrawRow(int iX, int iY, int iCellHeight, Log oLog, XGraphics gfx)
        {
            XPen xPen        = new XPen(XColors.Gray, .5);
            XFont rowFont    = new XFont("Arial", 11, XFontStyle.Regular);

            // Numer
            XRect rectLp     = new XRect(iX,iY,50,iCellHeight);
            gfx.DrawRectangle(xPen, XBrushes.White, rectLp);

            // Data i czas
            XRect rectData   = new XRect(rectLp.Right,iY,130,iCellHeight);
            gfx.DrawRectangle(xPen, XBrushes.White, rectData);
            gfx.DrawString(oLog.oDateTime.ToString(), rowFont, XBrushes.Black, rectData, XStringFormats.Center);

            // Temperatura sonda 0
            XRect rectSonda0 = new XRect(rectData.Right, iY, 50, iCellHeight);
            gfx.DrawRectangle(xPen, XBrushes.White, rectSonda0);
            gfx.DrawString(String.Format("{0:0.00}", oLog.fSensor0), rowFont, XBrushes.Black, rectSonda0, XStringFormats.Center);           
        }

        /// <summary>
        /// Every user-visible string goes through this wrapper, so the Polish literals in this form
        /// act as translation keys.
        /// </summary>
        string Tr( string sTekst) { return Translate.Tr( sTekst); }

        private void buttonCancel_Click( object sender, EventArgs e )
        {
        }
    }
}
