/*
 * Dialog for editing a time-duration parameter as days, hours, minutes and seconds. On Save it
 * sends the new value as an XML fragment through the command queue. The constructor loads the
 * spinners from a cTimeDurationParam. buttonSave_Click rebuilds the ancestor chain of that
 * parameter's XML node in a new document, appends msecs, secs, mins, hours and days children to
 * its innermost element, and queues the result with cSender. When the parameter's bMin flag is
 * set, the seconds field is hidden and seconds are sent as 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
namespace Logger
{
	/// <summary>
	/// Opis podsumowujący dla FormTimeDuration.
	/// </summary>
	public class FormTimeDuration : System.Windows.Forms.Form
	{
		private Button buttonCancel;
		private Button buttonSave;
		private GroupBox groupBox1;
		private Label label1;
		private Label labelsec;
		private Label label2;
		private Label label4;
		private Label label5;
		private NumericUpDown numericUpDownSecs;
		private NumericUpDown numericUpDownMins;
		private NumericUpDown numericUpDownHours;
		private NumericUpDown numericUpDownDays;
		/// <summary>
		/// Parameter being edited; its oNodeVar gives the XML path that the Save handler rebuilds.
		/// </summary>
		private cTimeDurationParam oTimeDurationParam;
		private bool bMin;
		private bool bSec;
		/// <summary>
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormTimeDuration(cTimeDurationParam oTimeDurationParam)
		{   
			this.oTimeDurationParam = oTimeDurationParam;
			//
			// Wymagane dla obsługi projektanta Windows Forms
			//
			InitializeComponent();
			label1.Text = oTimeDurationParam.sLabelName+":";
			//
			numericUpDownDays.Value = int.Parse(oTimeDurationParam.sDays);
			// Each stored string must parse as an integer within the spinner's range (days 0–99,
			// hours 0–23, minutes and seconds 0–59). Otherwise int.Parse or the Value setter
			// throws and the dialog is never built.
			numericUpDownHours.Value = int.Parse(oTimeDurationParam.sHours);
			numericUpDownMins.Value = int.Parse(oTimeDurationParam.sMins);
			numericUpDownSecs.Value = int.Parse(oTimeDurationParam.sSecs);
			Translate.TranslateControl(this, Translate.eLang, Translate.eLanguages.Polish);
			bMin = oTimeDurationParam.bMin;
			bSec = oTimeDurationParam.bSecs;
			// Minute-only mode: minutes start at 1, and the seconds spinner and its label are
			// hidden, so the saved secs element is forced to 0.
			if (bMin)
			{   numericUpDownMins.Minimum = 1;
				numericUpDownSecs.Visible = false;
				labelsec.Visible = false;
			}
		}

		// wyjście
		private void buttonSave_Click(object sender, EventArgs e)
		{   oTimeDurationParam.oNodeVar.InnerText = "";
			// The live node's text is cleared and the value flagged as not valid before the
			// request is built, so the old value is no longer shown as valid.
			oTimeDurationParam.bValueOk = false;
			oTimeDurationParam.Refresh();
			XmlNode oChildNode = oTimeDurationParam.oNodeVar;

			//tworzenie ścieżki do zmiennej
			Stack<XmlNode> oPathStack = new Stack<XmlNode>();
			// Walks from the parameter node up to the document, pushing shallow clones that keep
			// their attributes, so the stack top is the outermost element and the bottom is the
			// parameter node.
			while (oChildNode != null && oChildNode.Name != "#document")
			{   oPathStack.Push(oChildNode.CloneNode(false));
				oChildNode = oChildNode.ParentNode;
			}

			XmlDocument oXmlDocument = new XmlDocument();
			// Pop yields the outermost element. Enumerating a Stack runs top to bottom, that is
			// outer to inner, so each imported clone nests in the previous one, giving a single
			// chain with no siblings or original children.
			XmlNode oVarNode = oXmlDocument.ImportNode(oPathStack.Pop(), false);
			XmlNode oRootNode = oVarNode;
			foreach (XmlNode oPathElemNode in oPathStack)
			{   XmlNode oOldPathElemNode = oXmlDocument.ImportNode(oPathElemNode, false);
				oVarNode.AppendChild(oOldPathElemNode);
				oVarNode = oOldPathElemNode;
			}
			// Children go in the order msecs, secs, mins, hours, days; msecs is always 0.
			XmlNode oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "msecs", "");
			oElemSec.InnerText = "0";
			oVarNode.AppendChild(oElemSec);
			
			oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "secs", "");
			if (bMin) oElemSec.InnerText = "0"; else oElemSec.InnerText = numericUpDownSecs.Value.ToString();
			oVarNode.AppendChild(oElemSec);

			oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "mins", "");
			oElemSec.InnerText = numericUpDownMins.Value.ToString();
			oVarNode.AppendChild(oElemSec);

			oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "hours", "");
			oElemSec.InnerText = numericUpDownHours.Value.ToString();
			oVarNode.AppendChild(oElemSec);

			oElemSec = oXmlDocument.CreateNode(XmlNodeType.Element, "days", "");

			oElemSec.InnerText = numericUpDownDays.Value.ToString();
			oVarNode.AppendChild(oElemSec);

			// The whole chain is queued as an "s" command; if it fails, a translated error box is
			// shown.
			cRamka oCommand = new cRamka("s", oRootNode.OuterXml);
			oCommand.delResponseError = delegate(cRamka oRamka2) {
				MessageBox.Show (Translate.Tr("Polecenie nie zostało wykonane"),Translate.Tr("Uwaga!") , MessageBoxButtons.OK, MessageBoxIcon.Error);
			};
			
			cSender.Add_Command(oCommand);
			// An "a" command with empty data is queued right after the "s" command.
			cSender.Add_Command("a","");
		}

		/// <summary>
		/// Wyczyść wszystkie używane zasoby.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Kod generowany przez projektanta
		/// <summary>
		/// Metoda wymagana dla obsługi projektanta - nie należy modyfikować
		/// zawartość tej metody z edytorem kodu.
		/// </summary>
		private void InitializeComponent()
		{   buttonCancel = new System.Windows.Forms.Button();
			buttonSave = new System.Windows.Forms.Button();
			label1 = new System.Windows.Forms.Label();
			groupBox1 = new System.Windows.Forms.GroupBox();
			this.numericUpDownSecs = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownMins = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownHours = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownDays = new System.Windows.Forms.NumericUpDown();
			this.labelsec = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSecs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMins)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHours)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDays)).BeginInit();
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
			groupBox1.Controls.Add(this.numericUpDownSecs);
			groupBox1.Controls.Add(this.numericUpDownMins);
			groupBox1.Controls.Add(this.numericUpDownHours);
			groupBox1.Controls.Add(this.numericUpDownDays);
			groupBox1.Controls.Add(this.labelsec);
			groupBox1.Controls.Add(this.label2);
			groupBox1.Controls.Add(this.label4);
			groupBox1.Controls.Add(this.label5);
			groupBox1.Controls.Add(this.label1);
			groupBox1.Location = new System.Drawing.Point(12, 3);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(537, 64);
			groupBox1.TabIndex = 15;
			groupBox1.TabStop = false;
			// 
			// numericUpDownSecs
			// 
			this.numericUpDownSecs.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.numericUpDownSecs.Location = new System.Drawing.Point(455, 22);
			this.numericUpDownSecs.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDownSecs.Name = "numericUpDownSecs";
			this.numericUpDownSecs.Size = new System.Drawing.Size(50, 29);
			this.numericUpDownSecs.TabIndex = 34;
			this.numericUpDownSecs.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numericUpDownMins
			// 
			this.numericUpDownMins.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.numericUpDownMins.Location = new System.Drawing.Point(368, 22);
			this.numericUpDownMins.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDownMins.Name = "numericUpDownMins";
			this.numericUpDownMins.Size = new System.Drawing.Size(50, 29);
			this.numericUpDownMins.TabIndex = 32;
			this.numericUpDownMins.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numericUpDownHours
			// 
			this.numericUpDownHours.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.numericUpDownHours.Location = new System.Drawing.Point(289, 22);
			this.numericUpDownHours.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDownHours.Name = "numericUpDownHours";
			this.numericUpDownHours.Size = new System.Drawing.Size(50, 29);
			this.numericUpDownHours.TabIndex = 31;
			this.numericUpDownHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numericUpDownDays
			// 
			this.numericUpDownDays.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericUpDownDays.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.numericUpDownDays.Location = new System.Drawing.Point(212, 22);
			this.numericUpDownDays.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numericUpDownDays.Name = "numericUpDownDays";
			this.numericUpDownDays.Size = new System.Drawing.Size(50, 29);
			this.numericUpDownDays.TabIndex = 29;
			this.numericUpDownDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numericUpDownDays.Value = new decimal(new int[] {
            11,
            0,
            0,
            0});
			// 
			// labelsec
			// 
			this.labelsec.AutoSize = true;
			this.labelsec.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelsec.Location = new System.Drawing.Point(506, 23);
			this.labelsec.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelsec.Name = "labelsec";
			this.labelsec.Size = new System.Drawing.Size(19, 24);
			this.labelsec.TabIndex = 36;
			this.labelsec.Text = "s";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label2.Location = new System.Drawing.Point(264, 25);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(23, 20);
			this.label2.TabIndex = 30;
			this.label2.Text = "d:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label4.Location = new System.Drawing.Point(341, 25);
			this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(23, 20);
			this.label4.TabIndex = 33;
			this.label4.Text = "h:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label5.Location = new System.Drawing.Point(418, 24);
			this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(41, 20);
			this.label5.TabIndex = 35;
			this.label5.Text = "min:";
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
			// FormTimeDuration
			// 
			this.AcceptButton = this.buttonSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.AliceBlue;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(561, 118);
			this.Controls.Add(groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTimeDuration";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Parametr";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSecs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMins)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHours)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDays)).EndInit();
			this.ResumeLayout(false);

		}

		private void label2_Click(object sender, EventArgs e)
		{
			
		}
		#endregion
	}
   
}
