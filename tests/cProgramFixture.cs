using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Logger.Tests
{
    /// <summary>
    /// The program as Program.Main joins it: the main window on its own UI thread and the USB
    /// worker on one end of a socat pty pair, the logger stand-in on the other end.
    /// </summary>
    public class cProgramFixture : IDisposable
    {
        public MainForm oMainForm;

        private string sDir = Path.Combine(Path.GetTempPath(), "logger-tests-" + Process.GetCurrentProcess().Id);
        private Process oSocat;
        private int iPairs = 0;

        public cProgramFixture()
        {
            Directory.CreateDirectory(sDir);
            string sUsb = Plug();

            ManualResetEvent oReady = new ManualResetEvent(false);
            Thread oThread = new Thread(() =>
            {
                oMainForm = new MainForm();
                oReady.Set();
                Application.Run(oMainForm);
            });
            oThread.IsBackground = true;
            oThread.SetApartmentState(ApartmentState.STA);
            oThread.Start();
            oReady.WaitOne();

            new cUSB(sUsb).Start();
            WaitFor(() => GM.eLoggerStatus == E_LoggerStatus.READ_DATA);
        }

        /// <summary>
        /// Starts the pty pair with the stand-in (stubs/logger.xml) on it; returns the program's end.
        /// </summary>
        public string Plug()
        {
            string sDev = Path.Combine(sDir, "dev"), sUsb = Path.Combine(sDir, "usb");
            oSocat = StartPtyPair(sDev, sUsb);

            Thread oThread = new Thread(() => LoggerStub.cLogger.Main(new[] { sDev, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logger.xml") }));
            oThread.IsBackground = true;
            oThread.Start();
            return sUsb;
        }

        public void Unplug()
        {
            Stop(oSocat);
        }

        /// <summary>
        /// SIGTERM, so that socat removes its links.
        /// </summary>
        public static void Stop(Process oProcess)
        {
            Process.Start("kill", oProcess.Id.ToString()).WaitForExit();
            oProcess.WaitForExit();
        }

        /// <summary>
        /// A further pty pair for a scripted peer; the caller stops it.
        /// </summary>
        public Process StartPtyPair(out string sPeer, out string sUsb)
        {
            iPairs++;
            sPeer = Path.Combine(sDir, "peer" + iPairs);
            sUsb = Path.Combine(sDir, "usb" + iPairs);
            return StartPtyPair(sPeer, sUsb);
        }

        private static Process StartPtyPair(string sA, string sB)
        {
            Process oProcess = Process.Start(new ProcessStartInfo("socat", "pty,rawer,link=" + sA + " pty,rawer,link=" + sB) { UseShellExecute = false });
            WaitFor(() => System.IO.File.Exists(sA) && System.IO.File.Exists(sB));
            return oProcess;
        }

        public T Ui<T>(Func<T> oFunc)
        {
            return (T)oMainForm.Invoke(oFunc);
        }

        public void Ui(Action oAction)
        {
            oMainForm.Invoke(oAction);
        }

        /// <summary>
        /// Starts a UI action that opens a modal window and returns at once.
        /// </summary>
        public void UiLater(Action oAction)
        {
            oMainForm.BeginInvoke(oAction);
        }

        /// <summary>
        /// The shown window of that type other than the main window.
        /// </summary>
        public T WaitForForm<T>() where T : Form
        {
            T oForm = null;
            WaitFor(() => (oForm = Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f != oMainForm && f.Visible))) != null);
            return oForm;
        }

        public static IEnumerable<Control> All(Control oControl)
        {
            foreach (Control oChild in oControl.Controls)
            {
                yield return oChild;
                foreach (Control oGrandChild in All(oChild)) yield return oGrandChild;
            }
        }

        /// <summary>
        /// Queues an 'a' as the program does after a set and waits until the logger is ready.
        /// </summary>
        public void ReadConfiguration()
        {
            cRamka oRamka = new cRamka("a", "");
            cSender.Add_Command(oRamka);
            WaitFor(() => oRamka.bResponse_Ok);
            WaitFor(() => GM.eLoggerStatus == E_LoggerStatus.READ_DATA);
        }

        public static void WaitFor(Func<bool> oCondition, int iMs = 15000)
        {
            Stopwatch oWatch = Stopwatch.StartNew();
            while (!oCondition())
            {
                Assert.True(oWatch.ElapsedMilliseconds < iMs, "condition not met in time");
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            Stop(oSocat);
        }
    }

    [CollectionDefinition("Program")]
    public class cProgramCollection : ICollectionFixture<cProgramFixture>
    {
    }
}
