/*
 * Shows one logger parameter as a row with its translated name, its current value and a change
 * button whose click goes to the parameter itself. After a new configuration is read, DataRead
 * looks up the matching var element by its name attribute, refreshes the parameter from it and
 * redraws the value. The IData interface lets the form refresh such objects together.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Logger
{
    /// <summary>
    /// Obiekty odświeżane po odczycie konfiguracji (GM.DataRead).
    /// </summary>
    public interface IData
    {
        void DataRead();
    }

    /// <summary>
    /// Jeden parametr loggera w oknie głównym: nazwa, wartość i przycisk zmiany.
    /// </summary>
    public class cControlParametr : UserControl, IData
    {
        public cParametr oParametr;
        public Button buttonChange;
        private Label labelName;
        private Label labelValue;

        /// <summary>
        /// The button is wired to the parameter's own handler, and the value is shown once so the
        /// row is filled before any configuration is read.
        /// </summary>
        public cControlParametr(cParametr oParametr)
        {
            this.oParametr = oParametr;
            InitializeComponent();
            Translate.TranslateControl(this, Translate.eLang, Translate.eLanguages.Polish);
            buttonChange.Click += oParametr.button_Click;
            ShowValue();
        }

        /// <summary>
        /// Zmienna o tej samej nazwie w nowej konfiguracji; brak zostawia starą wartość.
        /// </summary>
        public void DataRead()
        {
            // Only the first var whose name matches is used. Elements without a name attribute are
            // skipped.
            foreach (XmlNode oNode in GM.oMainForm.oXmlConfiguration.GetElementsByTagName("var"))
            {
                XmlAttribute oAttrName = oNode.Attributes["name"];
                if (oAttrName == null || oAttrName.InnerText != oParametr.sName) continue;

                oParametr.Refresh(oNode);
                ShowValue();
                return;
            }
        }

        private void ShowValue()
        {
            labelName.Text = Translate.Tr(oParametr.sName);
            labelValue.Text = oParametr.ToString();
        }

        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.labelValue = new System.Windows.Forms.Label();
            this.buttonChange = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelName.Location = new System.Drawing.Point(4, 6);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(150, 20);
            this.labelName.TabIndex = 0;
            // 
            // labelValue
            // 
            this.labelValue.Location = new System.Drawing.Point(158, 6);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(170, 20);
            this.labelValue.TabIndex = 1;
            // 
            // buttonChange
            // 
            this.buttonChange.Location = new System.Drawing.Point(332, 2);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(70, 26);
            this.buttonChange.TabIndex = 2;
            this.buttonChange.Text = "Zmień";
            this.buttonChange.UseVisualStyleBackColor = true;
            // 
            // cControlParametr
            // 
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.buttonChange);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "cControlParametr";
            this.Size = new System.Drawing.Size(406, 30);
            this.ResumeLayout(false);
        }
    }
}
