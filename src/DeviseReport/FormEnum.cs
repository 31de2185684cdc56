/*
 * Edits a choice parameter with a fixed drop-down list built from oDictionary2. Each entry's name
 * is shown translated from English into the current language, while its key is kept for sending.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Logger;

namespace DeviseReport
{
    /// <summary>
    /// Wybór z listy; nazwy (angielskie w loggerze) są tłumaczone, wysyłany jest kod.
    /// </summary>
    public class FormEnum : FormParametr
    {
        private ComboBox comboBoxValue = new ComboBox();
        /// <summary>
        /// This list runs parallel to comboBoxValue.Items: item i shows the name whose code is
        /// oCodes[i].
        /// </summary>
        private List<string> oCodes = new List<string>();
        private cEnumParam oEnumParam;

        public FormEnum(cEnumParam oEnumParam) : base(oEnumParam)
        {
            this.oEnumParam = oEnumParam;
            comboBoxValue.DropDownStyle = ComboBoxStyle.DropDownList;

            foreach (KeyValuePair<string, string> oItem in oEnumParam.oDictionary2)
            {
                oCodes.Add(oItem.Key);
                comboBoxValue.Items.Add(Translate.TranslateText(oItem.Value, Translate.eLang, Translate.eLanguages.English));
                // The untranslated name is matched against sValue. If nothing matches, no item is
                // selected and Save sends nothing.
                if (oItem.Value == oEnumParam.sValue) comboBoxValue.SelectedIndex = oCodes.Count - 1;
            }
        }

        protected override Control GetInput()
        {
            return comboBoxValue;
        }

        protected override void Save()
        {
            if (comboBoxValue.SelectedIndex == -1) return;
            cSender.ChangeParametr(oEnumParam.oNodeVar, oCodes[comboBoxValue.SelectedIndex]);
        }
    }
}
