/*
 * Shows a small fixed window with one centred, translated waiting message. It has no control box,
 * so it offers no close button.
 */
using System;
using System.Windows.Forms;

namespace Logger
{
    /// <summary>
    /// Małe okno pokazywane w czasie tworzenia pliku pdf (FormSave.GeneratePdf).
    /// </summary>
    public class FormWait : Form
    {
        private Label label1;

        public FormWait()
        {
            InitializeComponent();
            Translate.TranslateControl(this, Translate.eLang, Translate.eLanguages.Polish);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Proszę czekać";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormWait
            // 
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(260, 70);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormWait";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Tworzenie pliku pdf";
            this.ResumeLayout(false);
        }
    }
}
