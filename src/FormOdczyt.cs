using System;
using System.Drawing;
using System.Windows.Forms;

namespace Logger
{
    public partial class FormOdczyt : Form 
    {
        /// <summary>
        /// Set by the caller; closing the form sets its bBreak so the running read can stop.
        /// </summary>
        public cRamka oRamka = null;

        public FormOdczyt()
        {
            InitializeComponent();
            Translate.TranslateControl(this, Translate.eLang, Translate.eLanguages.Polish);
        }

        private int Value;

        /// <summary>
        /// Value wraps to 1 after reaching the bar's Maximum, so long reads cycle the bar instead
        /// of overflowing it; with Maximum 30 the sequence runs 1..30, 1, 2...
        /// </summary>
        public void Progress (cRamka oRamka)
        {
            // Starts at 0 regardless of the designer's Value of 20, so the first call shows 1.
            if (Value >= progressBar1.Maximum) Value = 0;
            Value++;

            SetProgressNoAnimation(progressBar1, Value);
           
            GM.FormOdczytProgressBar(oRamka);
        }

        private void FormOdczyt_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Fires for the Abort button and the window's close box alike, so both cancel the
            // read.
            if (oRamka != null) oRamka.bBreak = true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Only centres on the owner when the designer's Manual position is kept; other start
            // positions are left to Windows.
            if (Owner != null && StartPosition == FormStartPosition.Manual)
            {
                // Each additional owned form shifts a pixel further, so stacked dialogs don't sit
                // exactly on top of each other.
                int iOffset = Owner.OwnedForms.Length;

                Point oPoint = new Point(Owner.Left + Owner.Width / 2 - this.Width / 2 + iOffset,
                                         Owner.Top + Owner.Height / 2 - this.Height / 2 + iOffset);
                this.Location = oPoint;
            }
        }

        /// <summary>
        /// Setting Value directly animates; stepping one past and back makes the bar jump straight
        /// to the target.
        /// </summary>
        private void SetProgressNoAnimation(ProgressBar pb, int value)
        {
            // To get around the progressive animation, we need to move the 
            // progress bar backwards.
            if (value == pb.Maximum)
            {
                // Special case as value can't be set greater than Maximum.
                pb.Maximum = value + 1;     // Temporarily Increase Maximum
                pb.Value = value + 1;       // Move past
                pb.Maximum = value;         // Reset maximum
            }
            else
            {
                pb.Value = value + 1;       // Move past
            }
            pb.Value = value;               // Move to correct value
        }
    }
}
