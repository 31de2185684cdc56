/*
 * Drives the main window through its menus, dialogs and lists on the window's own thread, using a
 * program fixture shared by the "Program" collection. Ui runs code on the window thread and
 * returns its value. UiLater starts a click without waiting, so the test can go on to find the
 * dialog the click opens with WaitForForm. Logi, GM and the window are shared between tests, so
 * most tests reset Logi first, undo their delegate hooks in finally, and switch the language back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Logger.Tests
{
    /// <summary>
    /// The jobs of the main window, run on its own thread as the user runs them.
    /// </summary>
    [Collection("Program")]
    public class MainFormTests
    {
        private cProgramFixture oProgram;
        private MainForm oMainForm;

        public MainFormTests(cProgramFixture oProgram)
        {
            this.oProgram = oProgram;
            oMainForm = oProgram.oMainForm;
        }

        private static string Shown(cControlParametr oControl)
        {
            // In cControlParametr the value label is added after the name label, so the last Label
            // holds the shown value.
            return cProgramFixture.All(oControl).OfType<Label>().Last().Text;
        }

        private cControlParametr Control(string sName)
        {
            // Single throws if no control, or more than one, carries that parameter name.
            return oProgram.Ui(() => oMainForm.panelParametry.Controls.OfType<cControlParametr>().Single(c => c.oParametr.sName == sName));
        }

        [Fact]
        public void DemoSessionIsListedWithItsReadings()
        {
            string[] sShown = oProgram.Ui(() =>
            {
                // Starts from an empty session list so that the demo session ends up at index 0.
                Logi.Reset();
                oMainForm.menuItemDemo.PerformClick();
                oMainForm.listBoxFiles.SelectedIndex = 0;
                return new[] { oMainForm.listBoxFiles.GetItemText(oMainForm.listBoxFiles.Items[0]), oMainForm.textBoxInfo.Text,
                               oMainForm.listBoxData.Items.Count.ToString(), oMainForm.listBoxData.GetItemText(oMainForm.listBoxData.Items[99]) };
            });

            Assert.StartsWith("Plik 0  ", sShown[0]);
            Assert.Equal(Logi.oFiles[0].GetInfo(), sShown[1]);
            // The demo session has 100 readings. Index 99 is the last one, and its time must equal
            // the session's stop time.
            Assert.Equal("100", sShown[2]);
            Assert.Equal(Logi.oFiles[0].oLogs[99].ToString(), sShown[3]);
            Assert.Equal(Logi.oFiles[0].oLogs[99].oDateTime, Logi.oFiles[0].oStopDateTime);
        }

        [Fact]
        public void SaveWritesTheChosenSessionAndKeepsTheDialogsChoices()
        {
            // Without any session, Save must not open the dialog.
            Assert.False(oProgram.Ui(() =>
            {
                Logi.Reset();
                oMainForm.menuItemSave.PerformClick();
                return Application.OpenForms.OfType<FormSave>().Any(f => f.Visible);
            }));

            oProgram.Ui(() => { oMainForm.menuItemDemo.PerformClick(); oMainForm.listBoxFiles.SelectedIndex = 0; });
            // Queued rather than awaited, because the click returns only after the dialog it opens
            // is closed.
            oProgram.UiLater(() => oMainForm.menuItemSave.PerformClick());
            FormSave oFormSave = oProgram.WaitForForm<FormSave>();
            Assert.Same(Logi.oFiles[0], oFormSave.oFile);

            string sTxt = Path.GetTempFileName(), sPdf = Path.GetTempFileName();
            Func<string, RadioButton> oRadio = (sName) => (RadioButton)typeof(FormSave).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oFormSave);
            bool bTxt = oProgram.Ui(() =>
            {
                // The private generators are called directly with temporary paths, so no file
                // dialog is needed.
                typeof(FormSave).GetMethod("GenerateTxt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oFormSave, new object[] { sTxt });
                typeof(FormSave).GetMethod("GeneratePdf", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oFormSave, new object[] { sPdf });

                // The other file type is chosen; the next dialog must come with it
                bool b = !oRadio("radioButtonFileTxt").Checked;
                // Flips the radio choice to the type that was not checked, so the reopened dialog
                // proves it kept the choice.
                oRadio(b ? "radioButtonFileTxt" : "radioButtonFilePdf").Checked = true;
                oFormSave.Close();
                return b;
            });

            string sText = System.IO.File.ReadAllText(sTxt);
            Assert.Contains("Nazwa:\t\tNazwa Loggera", sText);
            Assert.Contains(Logi.oFiles[0].oLogs[0].ToString() + Environment.NewLine, sText);
            Assert.Contains(Logi.oFiles[0].oLogs[99].ToString() + Environment.NewLine, sText);
            string sPdfText = System.IO.File.ReadAllText(sPdf);
            Assert.StartsWith("%PDF", sPdfText);
            // Checks the font encoding Identity-H, and a size above 5000 bytes shows that content
            // was written.
            Assert.Contains("/Identity-H", sPdfText);
            Assert.True(new FileInfo(sPdf).Length > 5000);

            // Waits until the first dialog is really hidden before opening the next one.
            cProgramFixture.WaitFor(() => oProgram.Ui(() => !oFormSave.Visible));
            oProgram.UiLater(() => oMainForm.menuItemSave.PerformClick());
            oFormSave = oProgram.WaitForForm<FormSave>();
            Assert.Equal(bTxt, oProgram.Ui(() => oRadio("radioButtonFileTxt").Checked));
            oProgram.Ui(() => oFormSave.Close());
        }

        [Fact]
        public void LanguageSwitchTranslatesTheWindowTheSessionsAndLaterDialogs()
        {
            string[] sShown;
            try
            {
                sShown = oProgram.Ui(() =>
                {
                    Logi.Reset();
                    oMainForm.menuItemDemo.PerformClick();
                    oMainForm.listBoxFiles.SelectedIndex = 0;
                    // Switched after the demo session is listed, so texts that were already shown
                    // must be translated too.
                    oMainForm.menuItemEnglish.PerformClick();
                    return new[] { oMainForm.menuPlik.Text, oMainForm.groupBoxSesje.Text, oMainForm.toolStripStatusLabelStatus.Text,
                                   oMainForm.listBoxFiles.GetItemText(oMainForm.listBoxFiles.Items[0]), oMainForm.textBoxInfo.Text,
                                   cProgramFixture.All(Global.oLoggerName).OfType<Label>().First().Text, Shown(Global.oDeviceStatus),
                                   cProgramFixture.All(new FormWait()).OfType<Label>().First().Text };
                });
            }
            finally
            {
                // Switching back in finally keeps the Polish texts that the other tests compare
                // against.
                oProgram.Ui(() => oMainForm.menuItemPolish.PerformClick());
            }

            Assert.Equal(new[] { "File", "Sessions", "Logger ready" }, sShown.Take(3));
            Assert.StartsWith("File 0  ", sShown[3]);
            Assert.Contains("Period: ", sShown[4]);
            Assert.Equal(new[] { "Name", "Logging", "Please wait" }, sShown.Skip(5));
            Assert.Equal("Plik", oProgram.Ui(() => oMainForm.menuPlik.Text));
        }

        [Fact]
        public void LoadDataReadsStartIntervalAndBigEndianReadings()
        {
            // Readings are big-endian 32-bit values in thousandths: 0x000053FC is 21500, giving
            // 21.5, and 0xFFFFFB1E is -1250, giving -1.25.
            string sData = Convert.ToBase64String(new byte[] { 0, 0, 0x53, 0xFC, 0xFF, 0xFF, 0xFB, 0x1E });
            string sXml = "<files><file><time><year>2026</year><month>1</month><day>2</day><hour>3</hour><min>4</min><sec>5</sec></time>"
                + "<duration><days>0</days><hours>0</hours><mins>0</mins><secs>15</secs><msecs>500</msecs></duration>"
                + "<evStart>b</evStart><evStop>c</evStop><sensors>1</sensors><data>" + sData + "</data></file></files>";

            oProgram.Ui(() => Logi.LoadData(sXml));

            File oFile = Logi.oFiles.Single();
            DateTime oStart = new DateTime(2026, 1, 2, 3, 4, 5);
            Assert.Equal(oStart, oFile.oLogs[0].oDateTime);
            // With a 15 s 500 ms interval, the second reading lies 15.5 s after the start time and
            // is also the stop time.
            Assert.Equal(oStart.AddSeconds(15.5), oFile.oLogs[1].oDateTime);
            Assert.Equal(oFile.oLogs[1].oDateTime, oFile.oStopDateTime);
            Assert.Equal(new[] { 21.5f, -1.25f }, oFile.oLogs.Select(l => l.fSensor0));
            Assert.Equal(1, oFile.iSensors);
        }

        [Fact]
        public void ConfigurationBecomesParameterControlsAndGlobalsFive()
        {
            oProgram.ReadConfiguration();

            // The configuration yields 13 parameter rows, and the XML view later shows the same 13
            // children under the root.
            Assert.Equal(13, oProgram.Ui(() => oMainForm.panelParametry.Controls.Count));
            Assert.Equal(new[] { "Nazwa", "Numer seryjny", "Alarm max", "Alarm min", "Status" },
                new[] { Global.oLoggerName, Global.oSerialNumber, Global.oAlarmMax, Global.oAlarmMin, Global.oDeviceStatus }.Select(c => c.oParametr.sName));
            Assert.Equal(new[] { "LT-000123", string.Format("{0:0.00}", 2.5f), "Rejestracja", new DateTime(1, 1, 1, 8, 0, 0).ToShortTimeString() },
                new[] { "Numer seryjny", "Alarm min", "Status", "Godzina startu" }.Select(s => oProgram.Ui(() => Shown(Control(s)))));
            // Reading sessions and changing parameters must be enabled once a configuration has
            // been read.
            Assert.True(oProgram.Ui(() => oMainForm.menuItemReadSessions.Enabled
                && oMainForm.panelParametry.Controls.OfType<cControlParametr>().All(c => c.buttonChange.Enabled)));

            oProgram.Ui(() => oMainForm.menuItemXML.PerformClick());
            FormXMLView oView = oProgram.WaitForForm<FormXMLView>();
            TreeNode oRoot = oProgram.Ui(() => cProgramFixture.All(oView).OfType<TreeView>().First().Nodes[0]);
            oProgram.Ui(() => oView.Close());
            Assert.Equal("config", oRoot.Text);
            Assert.Equal(13, oRoot.Nodes.Count);
        }

        public static IEnumerable<object[]> Changes()
        {
            // Each row holds the parameter, the value typed into its dialog, the text that must
            // appear in the sent data, and the value then shown.
            yield return new object[] { "Nazwa", "Chłodnia 7", ">Chłodnia 7</var>", "Chłodnia 7" };
            yield return new object[] { "Liczba pomiarów", "1500", ">1500</var>", "1500" };
            yield return new object[] { "Sygnał alarmu", "f", ">f</var>", "Nie" };
            yield return new object[] { "Tryb startu", "0", ">0</var>", "Natychmiast" };
            // 30.5 goes out in thousandths as 30500 and is shown with two decimals.
            yield return new object[] { "Alarm max", "30.5", ">30500</var>", string.Format("{0:0.00}", 30.5f) };
            // Only the hours field is set to 2, so the 10 minutes come from the value already
            // held.
            yield return new object[] { "Interwał zapisu", "2", "<secs>0</secs><mins>10</mins><hours>2</hours><days>0</days>", "0d 2h 10m 0s " };
            yield return new object[] { "Data kalibracji", "2027-01-20", "<year>2027</year><month>1</month><day>20</day></var>", new DateTime(2027, 1, 20).ToShortDateString() };
            yield return new object[] { "Zegar", "2027-02-03 04:05:06", "<year>2027</year><month>2</month><day>3</day><hour>4</hour><min>5</min><sec>6</sec>", new DateTime(2027, 2, 3, 4, 5, 6).ToString() };
        }

        /// <summary>
        /// The type's dialog opens with the current value; Zapisz sends 's' with the new value and
        /// 'a', and the window shows the value the logger gives back.
        /// </summary>
        [Theory]
        [MemberData(nameof(Changes))]
        public void DialogSaveSendsTheNewValueAndTheWindowShowsIt(string sName, string sNew, string sSent, string sShown)
        {
            List<cRamka> oSent = new List<cRamka>();
            // Frames arrive on the USB worker thread, so the list is locked on both sides.
            GM.delegateSendCommand oHandler = (oRamka) => { lock (oSent) oSent.Add(oRamka); };
            GM.delSendCommand += oHandler;
            try
            {
                cControlParametr oControl = Control(sName);
                oProgram.UiLater(() => oControl.buttonChange.PerformClick());
                Form oDialog = oProgram.WaitForForm<Form>();

                oProgram.Ui(() =>
                {
                    // The first input found is taken: the hours box, a text box that is not the
                    // edit part of an up-down control, an unnamed NumericUpDown, a check box, a
                    // combo box or a date picker.
                    Control oInput = cProgramFixture.All(oDialog).First(c => c.Name == "numericUpDownHours" || c is TextBox && !(c.Parent is UpDownBase) || c is NumericUpDown && c.Name == "" || c is CheckBox || c is ComboBox || c is DateTimePicker);
                    if (oInput is TextBox) oInput.Text = sNew;
                    // Invariant culture keeps "30.5" and the dates parsed the same way in any
                    // system locale.
                    if (oInput is NumericUpDown) ((NumericUpDown)oInput).Value = decimal.Parse(sNew, CultureInfo.InvariantCulture);
                    if (oInput is CheckBox) ((CheckBox)oInput).Checked = sNew == "t";
                    if (oInput is ComboBox) ((ComboBox)oInput).SelectedIndex = int.Parse(sNew);
                    if (oInput is DateTimePicker) ((DateTimePicker)oInput).Value = DateTime.Parse(sNew, CultureInfo.InvariantCulture);
                    cProgramFixture.All(oDialog).OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
                });

                // Waits for the value returned by the logger's 'a' reply, not for the dialog to
                // close.
                cProgramFixture.WaitFor(() => oProgram.Ui(() => Shown(oControl)) == sShown);
                lock (oSent)
                {
                    // Exactly two commands: the set, then the configuration read-back.
                    Assert.Equal(new[] { "s", "a" }, oSent.Select(r => r.sCommand));
                    Assert.Contains("<var name=\"" + sName + "\"", oSent[0].sDane);
                    Assert.Contains(sSent, oSent[0].sDane);
                }
            }
            finally
            {
                GM.delSendCommand -= oHandler;
            }
        }

        [Fact]
        public void ChangeOfALockedVarIsRefusedWithTheBoxAndTheValueStays()
        {
            // The serial number var is refused by the logger as locked, so the shown value must
            // stay "LT-000123".
            cControlParametr oControl = Global.oSerialNumber;
            oProgram.UiLater(() => oControl.buttonChange.PerformClick());
            Form oDialog = oProgram.WaitForForm<Form>();
            oProgram.Ui(() =>
            {
                cProgramFixture.All(oDialog).OfType<TextBox>().First().Text = "X-1";
                cProgramFixture.All(oDialog).OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
            });

            // The box is shown by the USB worker's thread and holds it until closed
            Form oBox = null;
            cProgramFixture.WaitFor(() => (oBox = oProgram.Ui(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Text == "Uwaga!" && f.Visible))) != null);
            // The box is closed on its own thread through Invoke. Closing it from the test thread
            // would touch a control owned by another thread.
            oBox.Invoke((Action)(() => oBox.Close()));

            // Ready status with an empty queue means the worker has finished the refused command.
            cProgramFixture.WaitFor(() => GM.eLoggerStatus == E_LoggerStatus.READ_DATA && cSender.IsEmpty());
            Assert.Equal("LT-000123", oProgram.Ui(() => Shown(oControl)));
        }

        [Fact]
        public void SessionsAreReadFromTheLoggerWithItsNameAndSerialNumber()
        {
            int iProgress = 0;
            // The handler only counts progress calls. It is removed in finally so that later tests
            // do not increase the count.
            GM.delegateFormOdczytProgressBar oHandler = (oRamka) => iProgress++;
            GM.delFormOdczytProgressBar += oHandler;
            try
            {
                oProgram.Ui(() => Logi.Reset());
                oProgram.UiLater(() => oMainForm.menuItemReadSessions.PerformClick());
                // Done when both sessions are listed and the read dialog has gone.
                cProgramFixture.WaitFor(() => oProgram.Ui(() => oMainForm.listBoxFiles.Items.Count == 2
                    && !Application.OpenForms.OfType<FormOdczyt>().Any(f => f.Visible)));
            }
            finally
            {
                GM.delFormOdczytProgressBar -= oHandler;
            }

            string[] sShown = oProgram.Ui(() =>
            {
                oMainForm.listBoxFiles.SelectedIndex = 1;
                return new[] { oMainForm.listBoxFiles.GetItemText(oMainForm.listBoxFiles.Items[0]), oMainForm.textBoxInfo.Text,
                               oMainForm.listBoxData.Items.Count.ToString() };
            });

            File oFile = Logi.oFiles[1];
            Assert.True(iProgress >= 5);
            Assert.StartsWith("Plik 1  ", sShown[0]);
            Assert.Equal(oFile.GetInfo(), sShown[1]);
            // The second session has 40 readings and carries the logger name and serial number
            // from the configuration.
            Assert.Equal("40", sShown[2]);
            Assert.Equal(Global.oLoggerName.oParametr.ToString(), oFile.sLoggerName);
            Assert.Equal("LT-000123", oFile.sSerialNumber);
            Assert.Equal(new DateTime(2026, 12, 5, 12, 30, 30), oFile.oLogs[1].oDateTime);
            Assert.Equal(4f, oFile.oLogs[0].fSensor0);
        }

        [Fact]
        public void AbortDuringAReadLeavesTheListAndTheLoggerActive()
        {
            ManualResetEvent oGo = new ManualResetEvent(false);
            cRamka oFrame = null;
            // Keeps the 'f' frame so that the block hook and the final asserts can find it.
            GM.delegateSendCommand oSend = (oRamka) => { if (oRamka.sCommand == "f") oFrame = oRamka; };
            // The worker is held in the first block until Przerwij has been pressed
            GM.delegateReadBlock oBlock = (oRamka) => { if (oRamka == oFrame) oGo.WaitOne(10000); };
            GM.delSendCommand += oSend;
            GM.delReadBlock += oBlock;
            try
            {
                oProgram.Ui(() => { Logi.Reset(); oMainForm.menuItemDemo.PerformClick(); });
                oProgram.UiLater(() => oMainForm.menuItemReadSessions.PerformClick());
                FormOdczyt oForm = oProgram.WaitForForm<FormOdczyt>();
                // The worker is now blocked inside ReadBlock for the first counted block.
                cProgramFixture.WaitFor(() => oFrame != null && oFrame.iReadBlockCounter == 1);

                oProgram.Ui(() => cProgramFixture.All(oForm).OfType<Button>().Single(b => b.Text == "Przerwij").PerformClick());
                // Once released, Transfer receives the next block, sees bBreak, sends CAN and
                // returns BREAK. Exchange then sets neither result flag.
                oGo.Set();
                // A configuration read that succeeds afterwards shows that the logger still
                // answers after the CAN.
                oProgram.ReadConfiguration();
            }
            finally
            {
                // Set again in finally so that the worker is never left waiting if the test fails
                // earlier.
                oGo.Set();
                GM.delSendCommand -= oSend;
                GM.delReadBlock -= oBlock;
            }

            Assert.True(oFrame.bBreak);
            Assert.False(oFrame.bResponse_Ok || oFrame.bResponse_Error);
            // The demo list of one session is kept, because an aborted read does not replace it.
            Assert.Equal(1, oProgram.Ui(() => oMainForm.listBoxFiles.Items.Count));
            Assert.True(GM.bLoggerActive);
        }
    }
}
