using System;
using System.Windows.Forms;

namespace PelviRel
{
	/// <summary>
	/// The "Connection" module: the door server's IP and the state of the connection. Shown after
	/// initialization and whenever the connection is lost; its first show starts the client.
	/// </summary>
	public class ControlConnection : ControlModule
	{
		private ControlProperties controlProperties;
		private Button buttonSave;
		private Label labelState;

		public ControlConnection()
		{
			InitializeComponent();
			mTitle = "Połączenie";
		}

		public override void Init()
		{
			mName = "Connection";
			Client.Start();
		}

		public override void ShowModule()
		{
			base.ShowModule();
			SetState();
		}

		private void SetState()
		{
			// The socket is read once: a client closed after a failed attempt holds none.
			System.Net.Sockets.Socket socket = Client.mClient != null ? Client.mClient.Client : null;
			if (socket != null && socket.Connected)
				labelState.Text = "Połączono z serwerem drzwi " + Settings.mIp + ".";
			else
				labelState.Text = "Brak połączenia z serwerem drzwi " + Settings.mIp + ". Trwa łączenie...";
		}

		/// <summary>
		/// The client reads Settings.mIp at its next attempt.
		/// </summary>
		private void buttonSave_Click(object sender, EventArgs e)
		{
			Settings.mIp = controlProperties.textBoxIp.Text.Trim();
			Settings.Save();
			SetState();
		}

		private void InitializeComponent()
		{
			this.controlProperties = new PelviRel.ControlProperties();
			this.buttonSave = new System.Windows.Forms.Button();
			this.labelState = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// controlProperties
			// 
			this.controlProperties.Dock = System.Windows.Forms.DockStyle.Top;
			this.controlProperties.Name = "controlProperties";
			this.controlProperties.Size = new System.Drawing.Size(640, 60);
			this.controlProperties.TabIndex = 0;
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.buttonSave.Location = new System.Drawing.Point(241, 60);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(180, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Zapisz";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// labelState
			// 
			this.labelState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.labelState.Location = new System.Drawing.Point(0, 100);
			this.labelState.Name = "labelState";
			this.labelState.Size = new System.Drawing.Size(640, 20);
			this.labelState.TabIndex = 2;
			this.labelState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ControlConnection
			// 
			this.Controls.Add(this.labelState);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.controlProperties);
			this.Name = "ControlConnection";
			this.Size = new System.Drawing.Size(640, 320);
			this.ResumeLayout(false);
		}
	}
}
