/*
 * The main window stores itself in mInstance, which Template uses as the owner of its dialogs. On
 * load it passes itself to FormData.Get, calls Module.Init and shows the "Init" module. The two
 * module buttons stay disabled until SetButtons is called. Closing first asks the user to confirm,
 * unless SetCloseSilent has been called, and then stops the client, passes the form to
 * FormData.Set and calls Settings.Save.
 */
using System;
using System.Windows.Forms;

namespace PelviRel
{
	/// <summary>
	/// The main window: a tool strip to switch modules and panelModule, where the modules dock.
	/// </summary>
	public class FormMain : Form
	{
		public static FormMain mInstance = null;

		public Panel panelModule;
		private ToolStrip toolStrip;
		private ToolStripButton buttonDoor;
		private ToolStripButton buttonConnection;
		private bool mCloseSilent = false;

		public FormMain()
		{
			mInstance = this;
			InitializeComponent();
			Text = Settings.mTitle;
		}

		/// <summary>
		/// Enables the module buttons once initialization has ended.
		/// </summary>
		public void SetButtons()
		{
			buttonDoor.Enabled = true;
			buttonConnection.Enabled = true;
		}

		public void SetCloseSilent()
		{
			mCloseSilent = true;
		}

		/// <summary>
		/// Called on the client's thread when it has connected to the door server.
		/// </summary>
		public void Connected()
		{
			// Invoke runs this same method again on the form's thread, where InvokeRequired is
			// false, so the module switch always happens on the UI thread.
			if (InvokeRequired)
				Invoke(new EventCallback(Connected));
			else
				Module.Show("Door");
		}

		/// <summary>
		/// Called on the client's thread when the connection to the door server is lost.
		/// </summary>
		public void Connection()
		{
			if (InvokeRequired)
				Invoke(new EventCallback(Connection));
			else
				Module.Show("Connection");
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			FormData.Get(this);
			Module.Init();
			Module.Show("Init");
		}

		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any answer other than Yes cancels the close and returns before Client.Stop and the
			// saving calls run.
			if (!mCloseSilent && MessageBox.Show(this, "Czy na pewno zakończyć pracę z programem?", Settings.mTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				e.Cancel = true;
				return;
			}
			Client.Stop();
			FormData.Set(this);
			Settings.Save();
		}

		private void buttonDoor_Click(object sender, EventArgs e)
		{
			Module.Show("Door");
		}

		private void buttonConnection_Click(object sender, EventArgs e)
		{
			Module.Show("Connection");
		}

		private void InitializeComponent()
		{
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.buttonDoor = new System.Windows.Forms.ToolStripButton();
			this.buttonConnection = new System.Windows.Forms.ToolStripButton();
			this.panelModule = new System.Windows.Forms.Panel();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.buttonDoor,
						this.buttonConnection});
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.TabIndex = 0;
			// 
			// buttonDoor
			// 
			this.buttonDoor.Enabled = false;
			this.buttonDoor.Name = "buttonDoor";
			this.buttonDoor.Text = "Drzwi";
			this.buttonDoor.Click += new System.EventHandler(this.buttonDoor_Click);
			// 
			// buttonConnection
			// 
			this.buttonConnection.Enabled = false;
			this.buttonConnection.Name = "buttonConnection";
			this.buttonConnection.Text = "Połączenie";
			this.buttonConnection.Click += new System.EventHandler(this.buttonConnection_Click);
			// 
			// panelModule
			// 
			this.panelModule.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelModule.Name = "panelModule";
			this.panelModule.TabIndex = 1;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1023, 345);
			this.Controls.Add(this.panelModule);
			this.Controls.Add(this.toolStrip);
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
