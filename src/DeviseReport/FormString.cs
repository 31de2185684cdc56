/*
 * Edits a text parameter in a text box limited to GetMax characters, and sends the text through
 * cSender.ChangeParametr.
 */
using System;
using System.Windows.Forms;
using Logger;

namespace DeviseReport
{
    /// <summary>
    /// Zmiana tekstu; długość najwyżej GetMax (prop max).
    /// </summary>
    public class FormString : FormParametr
    {
        private TextBox textBoxValue = new TextBox();
        private cStringParam oStringParam;

        public FormString(cStringParam oStringParam) : base(oStringParam)
        {
            this.oStringParam = oStringParam;
            // MaxLength limits only typing, so a longer sValue set below is shown and sent whole.
            // A value of 0 lifts the limit.
            textBoxValue.MaxLength = oStringParam.GetMax();
            textBoxValue.Text = oStringParam.sValue;
        }

        protected override Control GetInput()
        {
            return textBoxValue;
        }

        protected override void Save()
        {
            cSender.ChangeParametr(oStringParam.oNodeVar, textBoxValue.Text);
        }
    }
}
