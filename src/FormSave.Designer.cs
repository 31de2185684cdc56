using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Logger
{
    partial class FormSave 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>

        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxHeader = new System.Windows.Forms.CheckBox();
            this.checkBoxSerial = new System.Windows.Forms.CheckBox();
            this.textBoxHeader = new System.Windows.Forms.TextBox();
            this.checkBoxSaveDate = new System.Windows.Forms.CheckBox();
            this.checkBoxPeriod = new System.Windows.Forms.CheckBox();
            this.checkBoxDate = new System.Windows.Forms.CheckBox();
            this.checkBoxName = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxFooter = new System.Windows.Forms.CheckBox();
            this.textBoxFooter = new System.Windows.Forms.TextBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxUserName = new System.Windows.Forms.CheckBox();
            this.checkBoxFileDate = new System.Windows.Forms.CheckBox();
            this.checkBoxFileSerial = new System.Windows.Forms.CheckBox();
            this.radioButtonFileTxt = new System.Windows.Forms.RadioButton();
            this.radioButtonFilePdf = new System.Windows.Forms.RadioButton();
            this.checkBoxFileName = new System.Windows.Forms.CheckBox();
            this.textBoxFilePath = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.AliceBlue;
            this.groupBox1.Controls.Add(this.checkBoxHeader);
            this.groupBox1.Controls.Add(this.checkBoxSerial);
            this.groupBox1.Controls.Add(this.textBoxHeader);
            this.groupBox1.Controls.Add(this.checkBoxSaveDate);
            this.groupBox1.Controls.Add(this.checkBoxPeriod);
            this.groupBox1.Controls.Add(this.checkBoxDate);
            this.groupBox1.Controls.Add(this.checkBoxName);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.groupBox1.Location = new System.Drawing.Point(16, 201);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(835, 190);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Nagłówek";
            // 
            // checkBoxHeader
            // 
            this.checkBoxHeader.AutoSize = true;
            this.checkBoxHeader.Location = new System.Drawing.Point(27, 80);
            this.checkBoxHeader.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxHeader.Name = "checkBoxHeader";
            this.checkBoxHeader.Size = new System.Drawing.Size(18, 17);
            this.checkBoxHeader.TabIndex = 8;
            this.checkBoxHeader.UseVisualStyleBackColor = true;
            // 
            // checkBoxSerial
            // 
            this.checkBoxSerial.AutoSize = true;
            this.checkBoxSerial.Location = new System.Drawing.Point(125, 36);
            this.checkBoxSerial.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxSerial.Name = "checkBoxSerial";
            this.checkBoxSerial.Size = new System.Drawing.Size(125, 22);
            this.checkBoxSerial.TabIndex = 7;
            this.checkBoxSerial.Text = "Numer seryjny";
            this.checkBoxSerial.UseVisualStyleBackColor = true;
            // 
            // textBoxHeader
            // 
            this.textBoxHeader.Location = new System.Drawing.Point(63, 80);
            this.textBoxHeader.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxHeader.MaxLength = 32000;
            this.textBoxHeader.Multiline = true;
            this.textBoxHeader.Name = "textBoxHeader";
            this.textBoxHeader.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxHeader.Size = new System.Drawing.Size(749, 85);
            this.textBoxHeader.TabIndex = 5;
            this.textBoxHeader.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // checkBoxSaveDate
            // 
            this.checkBoxSaveDate.AutoSize = true;
            this.checkBoxSaveDate.Location = new System.Drawing.Point(600, 36);
            this.checkBoxSaveDate.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxSaveDate.Name = "checkBoxSaveDate";
            this.checkBoxSaveDate.Size = new System.Drawing.Size(171, 22);
            this.checkBoxSaveDate.TabIndex = 4;
            this.checkBoxSaveDate.Text = "Data utworzenia pliku";
            this.checkBoxSaveDate.UseVisualStyleBackColor = true;
            // 
            // checkBoxPeriod
            // 
            this.checkBoxPeriod.AutoSize = true;
            this.checkBoxPeriod.Location = new System.Drawing.Point(432, 36);
            this.checkBoxPeriod.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxPeriod.Name = "checkBoxPeriod";
            this.checkBoxPeriod.Size = new System.Drawing.Size(141, 22);
            this.checkBoxPeriod.TabIndex = 3;
            this.checkBoxPeriod.Text = "Częstość zapisu";
            this.checkBoxPeriod.UseVisualStyleBackColor = true;
            // 
            // checkBoxDate
            // 
            this.checkBoxDate.AutoSize = true;
            this.checkBoxDate.Location = new System.Drawing.Point(275, 36);
            this.checkBoxDate.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxDate.Name = "checkBoxDate";
            this.checkBoxDate.Size = new System.Drawing.Size(131, 22);
            this.checkBoxDate.TabIndex = 1;
            this.checkBoxDate.Text = "Daty logowania";
            this.checkBoxDate.UseVisualStyleBackColor = true;
            // 
            // checkBoxName
            // 
            this.checkBoxName.AutoSize = true;
            this.checkBoxName.Location = new System.Drawing.Point(27, 36);
            this.checkBoxName.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.Size = new System.Drawing.Size(80, 22);
            this.checkBoxName.TabIndex = 0;
            this.checkBoxName.Text = "Nazwa ";
            this.checkBoxName.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.AliceBlue;
            this.groupBox2.Controls.Add(this.checkBoxFooter);
            this.groupBox2.Controls.Add(this.textBoxFooter);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.groupBox2.Location = new System.Drawing.Point(16, 398);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(835, 143);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Stopka";
            // 
            // checkBoxFooter
            // 
            this.checkBoxFooter.AutoSize = true;
            this.checkBoxFooter.Location = new System.Drawing.Point(27, 41);
            this.checkBoxFooter.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxFooter.Name = "checkBoxFooter";
            this.checkBoxFooter.Size = new System.Drawing.Size(18, 17);
            this.checkBoxFooter.TabIndex = 9;
            this.checkBoxFooter.UseVisualStyleBackColor = true;
            // 
            // textBoxFooter
            // 
            this.textBoxFooter.Location = new System.Drawing.Point(63, 36);
            this.textBoxFooter.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxFooter.Multiline = true;
            this.textBoxFooter.Name = "textBoxFooter";
            this.textBoxFooter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxFooter.Size = new System.Drawing.Size(749, 85);
            this.textBoxFooter.TabIndex = 5;
            this.textBoxFooter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(751, 570);
            this.buttonSave.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(100, 28);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = "Zapisz";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(616, 570);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 28);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Anuluj";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.AliceBlue;
            this.groupBox3.Controls.Add(this.checkBoxUserName);
            this.groupBox3.Controls.Add(this.checkBoxFileDate);
            this.groupBox3.Controls.Add(this.checkBoxFileSerial);
            this.groupBox3.Controls.Add(this.radioButtonFileTxt);
            this.groupBox3.Controls.Add(this.radioButtonFilePdf);
            this.groupBox3.Controls.Add(this.checkBoxFileName);
            this.groupBox3.Controls.Add(this.textBoxFilePath);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.groupBox3.Location = new System.Drawing.Point(16, 15);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox3.Size = new System.Drawing.Size(835, 161);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Nazwa pliku";
            // 
            // checkBoxUserName
            // 
            this.checkBoxUserName.AutoSize = true;
            this.checkBoxUserName.Location = new System.Drawing.Point(27, 124);
            this.checkBoxUserName.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxUserName.Name = "checkBoxUserName";
            this.checkBoxUserName.Size = new System.Drawing.Size(107, 22);
            this.checkBoxUserName.TabIndex = 8;
            this.checkBoxUserName.Text = "Użytkownik";
            this.checkBoxUserName.UseVisualStyleBackColor = true;
            // 
            // checkBoxFileDate
            // 
            this.checkBoxFileDate.AutoSize = true;
            this.checkBoxFileDate.Location = new System.Drawing.Point(275, 95);
            this.checkBoxFileDate.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxFileDate.Name = "checkBoxFileDate";
            this.checkBoxFileDate.Size = new System.Drawing.Size(218, 22);
            this.checkBoxFileDate.TabIndex = 7;
            this.checkBoxFileDate.Text = "Data rozpoczęcia logowania";
            this.checkBoxFileDate.UseVisualStyleBackColor = true;
            this.checkBoxFileDate.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBoxFileSerial
            // 
            this.checkBoxFileSerial.AutoSize = true;
            this.checkBoxFileSerial.Location = new System.Drawing.Point(125, 94);
            this.checkBoxFileSerial.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxFileSerial.Name = "checkBoxFileSerial";
            this.checkBoxFileSerial.Size = new System.Drawing.Size(125, 22);
            this.checkBoxFileSerial.TabIndex = 6;
            this.checkBoxFileSerial.Text = "Numer seryjny";
            this.checkBoxFileSerial.UseVisualStyleBackColor = true;
            this.checkBoxFileSerial.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // radioButtonFileTxt
            // 
            this.radioButtonFileTxt.AutoSize = true;
            this.radioButtonFileTxt.Location = new System.Drawing.Point(735, 95);
            this.radioButtonFileTxt.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonFileTxt.Name = "radioButtonFileTxt";
            this.radioButtonFileTxt.Size = new System.Drawing.Size(44, 22);
            this.radioButtonFileTxt.TabIndex = 5;
            this.radioButtonFileTxt.Text = "txt";
            this.radioButtonFileTxt.UseVisualStyleBackColor = true;
            this.radioButtonFileTxt.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // radioButtonFilePdf
            // 
            this.radioButtonFilePdf.AutoSize = true;
            this.radioButtonFilePdf.Location = new System.Drawing.Point(644, 95);
            this.radioButtonFilePdf.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonFilePdf.Name = "radioButtonFilePdf";
            this.radioButtonFilePdf.Size = new System.Drawing.Size(49, 22);
            this.radioButtonFilePdf.TabIndex = 4;
            this.radioButtonFilePdf.Text = "pdf";
            this.radioButtonFilePdf.UseVisualStyleBackColor = true;
            this.radioButtonFilePdf.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBoxFileName
            // 
            this.checkBoxFileName.AutoSize = true;
            this.checkBoxFileName.Location = new System.Drawing.Point(27, 94);
            this.checkBoxFileName.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxFileName.Name = "checkBoxFileName";
            this.checkBoxFileName.Size = new System.Drawing.Size(76, 22);
            this.checkBoxFileName.TabIndex = 3;
            this.checkBoxFileName.Text = "Nazwa";
            this.checkBoxFileName.UseVisualStyleBackColor = true;
            this.checkBoxFileName.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // textBoxFilePath
            // 
            this.textBoxFilePath.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFilePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxFilePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textBoxFilePath.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxFilePath.Location = new System.Drawing.Point(63, 41);
            this.textBoxFilePath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.textBoxFilePath.ReadOnly = true;
            this.textBoxFilePath.Size = new System.Drawing.Size(750, 24);
            this.textBoxFilePath.TabIndex = 2;
            // 
            // FormSave
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(867, 618);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSave";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zapisz do pliku";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSave_FormClosed);
            this.Load += new System.EventHandler(this.FormSave_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxHeader;
        private System.Windows.Forms.CheckBox checkBoxSaveDate;
        private System.Windows.Forms.CheckBox checkBoxPeriod;
        private System.Windows.Forms.CheckBox checkBoxDate;
        private System.Windows.Forms.CheckBox checkBoxName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxFooter;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBoxFilePath;
        private System.Windows.Forms.CheckBox checkBoxSerial;
        private System.Windows.Forms.CheckBox checkBoxFileSerial;
        private System.Windows.Forms.RadioButton radioButtonFileTxt;
        private System.Windows.Forms.RadioButton radioButtonFilePdf;
        private System.Windows.Forms.CheckBox checkBoxFileName;
        private System.Windows.Forms.CheckBox checkBoxFileDate;
        private System.Windows.Forms.CheckBox checkBoxHeader;
        private System.Windows.Forms.CheckBox checkBoxFooter;
        private System.Windows.Forms.CheckBox checkBoxUserName;
    }
}
