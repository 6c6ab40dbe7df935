/*
 * A fixed-size dialog whose multiline text box starts with the constructor's text; OK and Anuluj
 * close it with that DialogResult.
 */
using System;
using System.Windows.Forms;

namespace PelviRel
{
	/// <summary>
	/// Edits an employee's notes; the caller reads textBox after OK.
	/// </summary>
	public class FormInfoAddon : Form
	{
		public TextBox textBox;
		private Button buttonOk;
		private Button buttonCancel;

		public FormInfoAddon(string text)
		{
			InitializeComponent();
			textBox.Text = text;
		}

		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(12, 12);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox.Size = new System.Drawing.Size(316, 100);
			this.textBox.TabIndex = 0;
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(172, 122);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(253, 122);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Anuluj";
			// 
			// FormInfoAddon
			// 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(340, 157);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.textBox, this.buttonOk, this.buttonCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInfoAddon";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Uwagi";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
