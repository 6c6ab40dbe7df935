using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelviRel {
	partial class ControlProperties {
		private System.Windows.Forms.Label labelIP;
		public System.Windows.Forms.TextBox textBoxIp;
		private Container components = null;
		public ControlProperties() {
			InitializeComponent();
		}
		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.textBoxIp = new System.Windows.Forms.TextBox();
			this.labelIP = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBoxIp
			// 
			this.textBoxIp.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.textBoxIp.Location = new System.Drawing.Point( 231, 26 );
			this.textBoxIp.MaxLength = 16;
			this.textBoxIp.Name = "textBoxIp";
			this.textBoxIp.Size = new System.Drawing.Size( 180, 20 );
			this.textBoxIp.TabIndex = 27;
			// 
			// labelIP
			// 
			this.labelIP.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.labelIP.Location = new System.Drawing.Point( 173, 29 );
			this.labelIP.Name = "labelIP";
			this.labelIP.Size = new System.Drawing.Size( 52, 13 );
			this.labelIP.TabIndex = 26;
			this.labelIP.Text = "IP";
			this.labelIP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ControlProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.textBoxIp );
			this.Controls.Add( this.labelIP );
			this.Name = "ControlProperties";
			this.Size = new System.Drawing.Size( 620, 268 );
			this.Load += new System.EventHandler( this.ControlProperties_Load );
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion
	}
}
