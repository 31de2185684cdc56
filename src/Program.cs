using System;
using System.Windows.Forms;

namespace Logger
{
    static class Program
    {
        /// <summary>
        /// Pierwszy argument: nazwa portu USB loggera (bez argumentu COM1).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainForm oMainForm = new MainForm();

            cUSB oUSB = new cUSB(args.Length > 0 ? args[0] : "COM1");
            oUSB.Start();

            Application.Run(oMainForm);
        }
    }
}
