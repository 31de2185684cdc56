/*
 * Edits a date-and-time parameter in a picker that shows seconds. Save writes the picked value
 * into the parameter object and sends the XML that Get_XML builds from it.
 */
using System;
using System.Windows.Forms;
using Logger;

namespace DeviseReport
{
    /// <summary>
    /// Zmiana daty i czasu; wysyła cDateTimeParam.Get_XML z nową wartością.
    /// </summary>
    public class FormDateTime : FormParametr
    {
        private DateTimePicker dateTimePickerValue = new DateTimePicker();
        private cDateTimeParam oDateTimeParam;

        public FormDateTime(cDateTimeParam oDateTimeParam) : base(oDateTimeParam)
        {
            this.oDateTimeParam = oDateTimeParam;
            dateTimePickerValue.Format = DateTimePickerFormat.Custom;
            dateTimePickerValue.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            dateTimePickerValue.Value = oDateTimeParam.oDateTime;
        }

        protected override Control GetInput()
        {
            return dateTimePickerValue;
        }

        protected override void Save()
        {
            // This is assigned before Get_XML so that the sent XML carries the new value. The
            // parameter object keeps the new value whatever the logger answers.
            oDateTimeParam.oDateTime = dateTimePickerValue.Value;
            SendXml(oDateTimeParam.Get_XML());
        }
    }
}
