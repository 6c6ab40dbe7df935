/*
 * Edits the database server, user name and password held in Settings. The fields start from the
 * stored values, OK writes them back and saves the settings file, and Cancel closes without
 * changing anything.
 */
using System;
using System.Windows.Forms;

namespace PelviRel
{
	/// <summary>
	/// Asks for the database server, user and password while the database can't be opened. OK
	/// stores them in Settings and saves the settings file.
	/// </summary>
	public class FormBase : Form
	{
		private Label labelSource;
		private Label labelUser;
		private Label labelPassword;
		private TextBox textBoxSource;
		private TextBox textBoxUser;
		private TextBox textBoxPassword;
		private Button buttonOk;
		private Button buttonCancel;

		public FormBase()
		{
			InitializeComponent();
			textBoxSource.Text = Settings.mBaseSource;
			textBoxUser.Text = Settings.mBaseUser;
			textBoxPassword.Text = Settings.mBasePassword;
		}

		/// <summary>
		/// Runs before the OK DialogResult closes the dialog.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			Settings.mBaseSource = textBoxSource.Text;
			Settings.mBaseUser = textBoxUser.Text;
			Settings.mBasePassword = textBoxPassword.Text;
			Settings.Save();
		}

		private void InitializeComponent()
		{
			this.labelSource = new System.Windows.Forms.Label();
			this.labelUser = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxSource = new System.Windows.Forms.TextBox();
			this.textBoxUser = new System.Windows.Forms.TextBox();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelSource
			// 
			this.labelSource.Location = new System.Drawing.Point(12, 12);
			this.labelSource.Name = "labelSource";
			this.labelSource.Size = new System.Drawing.Size(90, 20);
			this.labelSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelSource.Text = "Serwer";
			// 
			// labelUser
			// 
			this.labelUser.Location = new System.Drawing.Point(12, 38);
			this.labelUser.Name = "labelUser";
			this.labelUser.Size = new System.Drawing.Size(90, 20);
			this.labelUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelUser.Text = "Użytkownik";
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(12, 64);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(90, 20);
			this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelPassword.Text = "Hasło";
			// 
			// textBoxSource
			// 
			this.textBoxSource.Location = new System.Drawing.Point(108, 12);
			this.textBoxSource.Name = "textBoxSource";
			this.textBoxSource.Size = new System.Drawing.Size(220, 20);
			this.textBoxSource.TabIndex = 0;
			// 
			// textBoxUser
			// 
			this.textBoxUser.Location = new System.Drawing.Point(108, 38);
			this.textBoxUser.Name = "textBoxUser";
			this.textBoxUser.Size = new System.Drawing.Size(220, 20);
			this.textBoxUser.TabIndex = 1;
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(108, 64);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(220, 20);
			this.textBoxPassword.TabIndex = 2;
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(172, 98);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 3;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(253, 98);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Anuluj";
			// 
			// FormBase
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(340, 133);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelSource, this.labelUser, this.labelPassword, this.textBoxSource, this.textBoxUser, this.textBoxPassword, this.buttonOk, this.buttonCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormBase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ustawienia bazy danych";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
