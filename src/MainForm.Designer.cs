namespace Logger
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuPlik = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDemo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemReadSessions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemXML = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPolish = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBoxParametry = new System.Windows.Forms.GroupBox();
            this.panelParametry = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBoxSesje = new System.Windows.Forms.GroupBox();
            this.listBoxData = new System.Windows.Forms.ListBox();
            this.textBoxInfo = new System.Windows.Forms.TextBox();
            this.listBoxFiles = new System.Windows.Forms.ListBox();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBoxParametry.SuspendLayout();
            this.groupBoxSesje.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPlik,
            this.menuLogger,
            this.menuLanguage});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // menuPlik
            // 
            this.menuPlik.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSave,
            this.menuItemDemo});
            this.menuPlik.Name = "menuPlik";
            this.menuPlik.Text = "Plik";
            // 
            // menuItemSave
            // 
            this.menuItemSave.Name = "menuItemSave";
            this.menuItemSave.Text = "Zapisz sesję do pliku";
            this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
            // 
            // menuItemDemo
            // 
            this.menuItemDemo.Name = "menuItemDemo";
            this.menuItemDemo.Text = "Sesja demonstracyjna";
            this.menuItemDemo.Click += new System.EventHandler(this.menuItemDemo_Click);
            // 
            // menuLogger
            // 
            this.menuLogger.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemReadSessions,
            this.menuItemXML});
            this.menuLogger.Name = "menuLogger";
            this.menuLogger.Text = "Logger";
            // 
            // menuItemReadSessions
            // 
            this.menuItemReadSessions.Enabled = false;
            this.menuItemReadSessions.Name = "menuItemReadSessions";
            this.menuItemReadSessions.Text = "Odczytaj sesje z loggera";
            this.menuItemReadSessions.Click += new System.EventHandler(this.menuItemReadSessions_Click);
            // 
            // menuItemXML
            // 
            this.menuItemXML.Name = "menuItemXML";
            this.menuItemXML.Text = "Konfiguracja XML";
            this.menuItemXML.Click += new System.EventHandler(this.menuItemXML_Click);
            // 
            // menuLanguage
            // 
            this.menuLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemPolish,
            this.menuItemEnglish});
            this.menuLanguage.Name = "menuLanguage";
            this.menuLanguage.Text = "Język";
            // 
            // menuItemPolish
            // 
            this.menuItemPolish.Checked = true;
            this.menuItemPolish.Name = "menuItemPolish";
            this.menuItemPolish.Text = "Polski";
            this.menuItemPolish.Click += new System.EventHandler(this.menuItemPolish_Click);
            // 
            // menuItemEnglish
            // 
            this.menuItemEnglish.Name = "menuItemEnglish";
            this.menuItemEnglish.Text = "English";
            this.menuItemEnglish.Click += new System.EventHandler(this.menuItemEnglish_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelStatus,
            this.toolStripStatusLabelProgress});
            this.statusStrip1.Location = new System.Drawing.Point(0, 578);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 4;
            // 
            // toolStripStatusLabelStatus
            // 
            this.toolStripStatusLabelStatus.AutoSize = false;
            this.toolStripStatusLabelStatus.Name = "toolStripStatusLabelStatus";
            this.toolStripStatusLabelStatus.Size = new System.Drawing.Size(300, 17);
            this.toolStripStatusLabelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelProgress
            // 
            this.toolStripStatusLabelProgress.AutoSize = false;
            this.toolStripStatusLabelProgress.Name = "toolStripStatusLabelProgress";
            this.toolStripStatusLabelProgress.Size = new System.Drawing.Size(480, 17);
            // 
            // groupBoxParametry
            // 
            this.groupBoxParametry.Controls.Add(this.panelParametry);
            this.groupBoxParametry.Location = new System.Drawing.Point(12, 31);
            this.groupBoxParametry.Name = "groupBoxParametry";
            this.groupBoxParametry.Size = new System.Drawing.Size(430, 540);
            this.groupBoxParametry.TabIndex = 1;
            this.groupBoxParametry.TabStop = false;
            this.groupBoxParametry.Text = "Parametry loggera";
            // 
            // panelParametry
            // 
            this.panelParametry.AutoScroll = true;
            this.panelParametry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelParametry.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelParametry.Name = "panelParametry";
            this.panelParametry.TabIndex = 0;
            this.panelParametry.WrapContents = false;
            // 
            // groupBoxSesje
            // 
            this.groupBoxSesje.Controls.Add(this.listBoxData);
            this.groupBoxSesje.Controls.Add(this.textBoxInfo);
            this.groupBoxSesje.Controls.Add(this.listBoxFiles);
            this.groupBoxSesje.Location = new System.Drawing.Point(452, 31);
            this.groupBoxSesje.Name = "groupBoxSesje";
            this.groupBoxSesje.Size = new System.Drawing.Size(536, 540);
            this.groupBoxSesje.TabIndex = 2;
            this.groupBoxSesje.TabStop = false;
            this.groupBoxSesje.Text = "Sesje";
            // 
            // listBoxFiles
            // 
            this.listBoxFiles.Location = new System.Drawing.Point(8, 20);
            this.listBoxFiles.Name = "listBoxFiles";
            this.listBoxFiles.Size = new System.Drawing.Size(520, 120);
            this.listBoxFiles.TabIndex = 0;
            // 
            // textBoxInfo
            // 
            this.textBoxInfo.Location = new System.Drawing.Point(8, 146);
            this.textBoxInfo.Multiline = true;
            this.textBoxInfo.Name = "textBoxInfo";
            this.textBoxInfo.ReadOnly = true;
            this.textBoxInfo.Size = new System.Drawing.Size(520, 44);
            this.textBoxInfo.TabIndex = 1;
            // 
            // listBoxData
            // 
            this.listBoxData.Font = new System.Drawing.Font("Courier New", 9F);
            this.listBoxData.Location = new System.Drawing.Point(8, 196);
            this.listBoxData.Name = "listBoxData";
            this.listBoxData.Size = new System.Drawing.Size(520, 336);
            this.listBoxData.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.groupBoxSesje);
            this.Controls.Add(this.groupBoxParametry);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Logger temperatury";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBoxParametry.ResumeLayout(false);
            this.groupBoxSesje.ResumeLayout(false);
            this.groupBoxSesje.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.MenuStrip menuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem menuPlik;
        internal System.Windows.Forms.ToolStripMenuItem menuItemSave;
        internal System.Windows.Forms.ToolStripMenuItem menuItemDemo;
        internal System.Windows.Forms.ToolStripMenuItem menuLogger;
        internal System.Windows.Forms.ToolStripMenuItem menuItemReadSessions;
        internal System.Windows.Forms.ToolStripMenuItem menuItemXML;
        internal System.Windows.Forms.ToolStripMenuItem menuLanguage;
        internal System.Windows.Forms.ToolStripMenuItem menuItemPolish;
        internal System.Windows.Forms.ToolStripMenuItem menuItemEnglish;
        internal System.Windows.Forms.StatusStrip statusStrip1;
        internal System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelStatus;
        internal System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelProgress;
        internal System.Windows.Forms.GroupBox groupBoxParametry;
        internal System.Windows.Forms.FlowLayoutPanel panelParametry;
        internal System.Windows.Forms.GroupBox groupBoxSesje;
        internal System.Windows.Forms.ListBox listBoxFiles;
        internal System.Windows.Forms.TextBox textBoxInfo;
        internal System.Windows.Forms.ListBox listBoxData;
    }
}
