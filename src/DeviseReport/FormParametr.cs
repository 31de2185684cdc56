/*
 * Base window for editing one logger parameter. Subclasses supply the input control and the Save
 * step, and this class lays out the label, input and buttons. Save runs on the Zapisz click, and
 * that button's OK DialogResult then closes the window.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Logger;

namespace DeviseReport
{
    /// <summary>
    /// Wspólne okno zmiany parametru, jak FormTimeDuration: nazwa parametru, jedno pole z
    /// bieżącą wartością, Zapisz wysyła nową wartość ("s", potem "a"), Anuluj nic nie wysyła.
    /// </summary>
    public abstract class FormParametr : Form
    {
        private Button buttonCancel;
        private Button buttonSave;
        private GroupBox groupBox1;
        private Label label1;

        protected FormParametr(cParametr oParametr)
        {
            // InitializeComponent calls the abstract GetInput before the subclass constructor body
            // runs. Subclasses must therefore create their input in a field initializer and fill
            // it in their own constructor.
            InitializeComponent();
            label1.Text = oParametr.sLabelName + ":";
            Translate.TranslateControl(this, Translate.eLang, Translate.eLanguages.Polish);
        }

        /// <summary>
        /// Pole wartości danego okna; wołane z InitializeComponent, wartość wpisuje konstruktor okna.
        /// </summary>
        protected abstract Control GetInput();

        /// <summary>
        /// Wysyła ścieżkę ze zmienną i nową wartością, potem odczyt konfiguracji.
        /// </summary>
        protected void SendXml(XmlNode oRootNode)
        {
            cRamka oCommand = new cRamka("s", oRootNode.OuterXml);
            oCommand.delResponseError = delegate(cRamka oRamka2) {
                MessageBox.Show(Translate.Tr("Polecenie nie zostało wykonane"), Translate.Tr("Uwaga!"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            };

            // The "a" queued after "s" rereads the configuration. MainForm.ResponseOk uses that
            // reply to refresh the parameter controls.
            cSender.Add_Command(oCommand);
            cSender.Add_Command("a", "");
        }

        protected abstract void Save();

        private void buttonSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            Control oInput = GetInput();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonCancel.Location = new System.Drawing.Point(309, 82);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(76, 28);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Anuluj";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSave
            // 
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonSave.Location = new System.Drawing.Point(167, 82);
            this.buttonSave.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(76, 28);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Zapisz";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(oInput);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(537, 64);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            // 
            // oInput
            // 
            oInput.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            oInput.Location = new System.Drawing.Point(212, 22);
            oInput.Size = new System.Drawing.Size(293, 29);
            oInput.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(25, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 20);
            this.label1.TabIndex = 21;
            this.label1.Text = "Nazwa:";
            // 
            // FormParametr
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(561, 118);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormParametr";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parametr";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
