/*
 * Edits a yes/no parameter with a check box, ticked only when the parameter's sValue is exactly
 * "true". Save sends "t" or "f" through cSender.ChangeParametr for the parameter's var node.
 */
using System;
using System.Windows.Forms;
using Logger;

namespace DeviseReport
{
    /// <summary>
    /// Zmiana wartości tak/nie; wysyła "t" lub "f".
    /// </summary>
    public class FormBool : FormParametr
    {
        /// <summary>
        /// Created in the field initializer so that it already exists when the base constructor
        /// calls GetInput.
        /// </summary>
        private CheckBox checkBoxValue = new CheckBox();
        private cBooleanParam oBooleanParam;

        public FormBool(cBooleanParam oBooleanParam) : base(oBooleanParam)
        {
            this.oBooleanParam = oBooleanParam;
            checkBoxValue.Checked = oBooleanParam.sValue == "true";
        }

        protected override Control GetInput()
        {
            return checkBoxValue;
        }

        protected override void Save()
        {
            cSender.ChangeParametr(oBooleanParam.oNodeVar, checkBoxValue.Checked ? "t" : "f");
        }
    }
}
