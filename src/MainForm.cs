/*
 * Main window of the logger tool. It subscribes to GM's events and queues "a" when the USB cable
 * connects. From the first parsable reply it builds one cControlParametr per usable var, and it
 * refreshes them on later replies. Handlers that touch controls re-post themselves with
 * BeginInvoke when called off the UI thread. Session reading ("f") runs under a modal FormOdczyt
 * that ReadBlock feeds with progress.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Logger
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Konfiguracja loggera z ostatniej odpowiedzi na "a"; null przed pierwszym odczytem.
        /// </summary>
        public XmlDocument oXmlConfiguration = null;

        private cProgressBar oProgressBar;
        /// <summary>
        /// This is set only while the session-read dialog is open, and ReadBlock uses it to route
        /// progress.
        /// </summary>
        private FormOdczyt oFormOdczyt = null;

        // Tekst stanu dla każdej wartości E_LoggerStatus, w kolejności wyliczenia
        private static readonly string[] sStatusTexts =
        {
            "Stan nieznany",
            "Kabel USB odłączony",
            "Kabel USB podłączony",
            "Odczyt konfiguracji",
            "Logger gotowy",
            "Logger nie odpowiada"
        };

        public MainForm()
        {
            InitializeComponent();
            Translate.TranslateControl(this, Translate.eLang, Translate.eLanguages.Polish);

            // Uchwyt okna jest potrzebny wcześniej niż Show, bo wątek USB woła BeginInvoke
            CreateHandle();
            GM.oMainForm = this;

            // menuItemSave_Click indexes Logi.oFiles with listBoxFiles' selection, so the box must
            // keep the order of that list.
            Logi.Init(listBoxFiles, textBoxInfo, listBoxData);
            oProgressBar = new cProgressBar(toolStripStatusLabelProgress, this);
            // The menu item starts disabled in the designer and is registered like every
            // parameter's change button.
            GM.AddEnableObject(menuItemReadSessions);

            // These events may be raised off the UI thread, which is why the handlers check
            // InvokeRequired.
            GM.delLoggerStatusChanged += ShowStatus;
            GM.delPortCableUSBConnected += CableUSBConnected;
            GM.delResponseOk += ResponseOk;
            GM.delReadBlock += ReadBlock;

            ShowStatus();
        }

        private void ShowStatus()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)ShowStatus);
                return;
            }

            // The text is translated on every call, so SetLanguage calling this again also
            // switches the status text.
            toolStripStatusLabelStatus.Text = Translate.Tr(sStatusTexts[(int)GM.eLoggerStatus]);
        }

        /// <summary>
        /// Wątek USB: po podłączeniu odczyt konfiguracji.
        /// </summary>
        private void CableUSBConnected()
        {
            // This runs on the USB thread and touches no control, so it needs no BeginInvoke. The
            // reply comes back through ResponseOk.
            GM.StartReadConfiguration();
            cSender.Add_Command("a", "");
        }

        /// <summary>
        /// Odpowiedź na "a", skądkolwiek wysłane (także po każdym "s").
        /// </summary>
        private void ResponseOk(cRamka oRamka)
        {
            // Filtering before marshalling means replies to other commands cost no hop to the UI
            // thread.
            if (oRamka.sCommand != "a") return;

            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { ResponseOk(oRamka); });
                return;
            }

            ReadConfiguration(oRamka.sResponse);
        }

        /// <summary>
        /// Pierwsza konfiguracja tworzy kontrolki parametrów, następne je odświeżają.
        /// </summary>
        private void ReadConfiguration(string sResponse)
        {
            XmlDocument oXmlDocument = new XmlDocument();

            try
            {
                // A reply that is not well-formed XML is dropped: the previous oXmlConfiguration
                // stays, and GM.ReadConfigurationOk is not called.
                oXmlDocument.LoadXml(sResponse);
            }
            catch (XmlException)
            {
                return;
            }

            oXmlConfiguration = oXmlDocument;

            // Controls are built only while the panel is empty. Vars added in later replies get no
            // control, and if the first reply yields none, the next reply tries again.
            if (panelParametry.Controls.Count == 0)
                foreach (XmlNode oNode in oXmlDocument.GetElementsByTagName("var"))
                {
                    cParametr oParametr = cParametr.Create(oNode);
                    if (oParametr == null) continue;

                    cControlParametr oControl = new cControlParametr(oParametr);
                    panelParametry.Controls.Add(oControl);
                    GM.AddObject(oControl);
                    GM.AddEnableObject(oControl.buttonChange);

                    // Known parameter names are kept in Global. If a name appears twice, the last
                    // control wins.
                    switch (oParametr.sName)
                    {
                        case "Nazwa":         Global.oLoggerName   = oControl; break;
                        case "Numer seryjny": Global.oSerialNumber = oControl; break;
                        case "Alarm max":     Global.oAlarmMax     = oControl; break;
                        case "Alarm min":     Global.oAlarmMin     = oControl; break;
                        case "Status":        Global.oDeviceStatus = oControl; break;
                    }
                }
            else
                GM.DataRead();

            GM.ReadConfigurationOk();
        }

        private void ReadBlock(cRamka oRamka)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { ReadBlock(oRamka); });
                return;
            }

            // Progress goes to the dialog only for the very frame it waits for, compared by
            // reference. With no dialog open, progress is dropped.
            if (oFormOdczyt != null && oFormOdczyt.oRamka == oRamka)
                oFormOdczyt.Progress(oRamka);
        }

        private void menuItemReadSessions_Click(object sender, EventArgs e)
        {
            cRamka oRamka = new cRamka("f", "");
            FormOdczyt oForm = new FormOdczyt();
            oForm.oRamka = oRamka;

            // The reply handlers post to the UI thread themselves. On success the sessions are
            // loaded into Logi before the dialog closes.
            oRamka.delResponseOk = (oRamka2) =>
            {
                BeginInvoke((MethodInvoker)delegate { Logi.LoadData(oRamka2.sResponse); oForm.Close(); });
            };
            oRamka.delResponseError = (oRamka2) =>
            {
                BeginInvoke((MethodInvoker)delegate { oForm.Close(); });
            };

            // This is set and wired before the command is queued, so an early reply finds the
            // dialog. A posted Close is then handled inside ShowDialog's message loop.
            oFormOdczyt = oForm;
            cSender.Add_Command(oRamka);
            oForm.ShowDialog(this);
            oFormOdczyt = null;
        }

        private void menuItemSave_Click(object sender, EventArgs e)
        {
            if (listBoxFiles.SelectedIndex == -1) return;

            FormSave oFormSave = new FormSave();
            oFormSave.oFile = Logi.oFiles[listBoxFiles.SelectedIndex];
            oFormSave.oMainForm = this;
            oFormSave.ShowDialog(this);
        }

        private void menuItemDemo_Click(object sender, EventArgs e)
        {
            Logi.GenerateData();
        }

        private void menuItemXML_Click(object sender, EventArgs e)
        {
            FormXMLView oFormXMLView = new FormXMLView();
            // oXmlConfiguration is still null if no configuration has been read.
            oFormXMLView.LoadDocument(oXmlConfiguration);
            oFormXMLView.Show(this);
        }

        private void menuItemPolish_Click(object sender, EventArgs e)
        {
            SetLanguage(Translate.eLanguages.Polish);
        }

        private void menuItemEnglish_Click(object sender, EventArgs e)
        {
            SetLanguage(Translate.eLanguages.English);
        }

        /// <summary>
        /// Tłumaczy okno ze starego języka na nowy; sesje są wpisywane od nowa w nowym języku.
        /// </summary>
        private void SetLanguage(Translate.eLanguages eLang)
        {
            // The window is translated from the current language to the new one, so
            // Translate.eLang may be updated only afterwards.
            Translate.TranslateControl(this, eLang, Translate.eLang);
            Translate.eLang = eLang;

            menuItemPolish.Checked = eLang == Translate.eLanguages.Polish;
            menuItemEnglish.Checked = eLang == Translate.eLanguages.English;
            ShowStatus();

            // Clearing the box drops the selection, so the index is saved and restored, and -1
            // restores no selection. Refilling shows the sessions in the new language.
            int iIndex = listBoxFiles.SelectedIndex;
            listBoxFiles.Items.Clear();
            listBoxFiles.Items.AddRange(Logi.oFiles.ToArray());
            listBoxFiles.SelectedIndex = iIndex;
        }
    }
}
