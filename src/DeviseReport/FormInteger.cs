/*
 * Edits an integer parameter in a spinner that spans the whole int range, and sends the spinner's
 * value as text through cSender.ChangeParametr.
 */
using System;
using System.Windows.Forms;
using Logger;

namespace DeviseReport
{
    /// <summary>
    /// Zmiana liczby całkowitej.
    /// </summary>
    public class FormInteger : FormParametr
    {
        private NumericUpDown numericUpDownValue = new NumericUpDown();
        private cIntegerParam oIntegerParam;

        public FormInteger(cIntegerParam oIntegerParam) : base(oIntegerParam)
        {
            this.oIntegerParam = oIntegerParam;
            numericUpDownValue.Minimum = int.MinValue;
            numericUpDownValue.Maximum = int.MaxValue;
            // int.Parse throws if sValue is not an integer, so the window cannot be built for such
            // a value.
            numericUpDownValue.Value = int.Parse(oIntegerParam.sValue);
        }

        protected override Control GetInput()
        {
            return numericUpDownValue;
        }

        protected override void Save()
        {
            cSender.ChangeParametr(oIntegerParam.oNodeVar, numericUpDownValue.Value.ToString());
        }
    }
}
