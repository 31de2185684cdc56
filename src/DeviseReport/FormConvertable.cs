/*
 * Edits a scaled numeric parameter. The logger stores the value in thousandths, the window shows
 * it in units with two decimals, and Save scales it back and sends it as an integer string.
 */
using System;
using System.Windows.Forms;
using Logger;

namespace DeviseReport
{
    /// <summary>
    /// Zmiana wartości przeliczanej: w oknie w jednostkach, w loggerze w tysięcznych; zakres z
    /// GetMin i GetMax.
    /// </summary>
    public class FormConvertable : FormParametr
    {
        private NumericUpDown numericUpDownValue = new NumericUpDown();
        private cConvertableParam oConvertableParam;

        public FormConvertable(cConvertableParam oConvertableParam) : base(oConvertableParam)
        {
            this.oConvertableParam = oConvertableParam;
            numericUpDownValue.DecimalPlaces = 2;
            numericUpDownValue.Increment = 0.1m;
            // The limits are set before Value, so the starting value is checked against the
            // parameter's range. A stored value outside GetMin..GetMax makes the Value assignment
            // throw.
            numericUpDownValue.Minimum = oConvertableParam.GetMin() / 1000m;
            numericUpDownValue.Maximum = oConvertableParam.GetMax() / 1000m;
            numericUpDownValue.Value = oConvertableParam.iValue / 1000m;
        }

        protected override Control GetInput()
        {
            return numericUpDownValue;
        }

        protected override void Save()
        {
            // For example, 2.53 on screen becomes 2530 sent, and 2.5 becomes 2500.
            int iValue = (int)Math.Round(numericUpDownValue.Value * 1000m);
            cSender.ChangeParametr(oConvertableParam.oNodeVar, iValue.ToString());
        }
    }
}
