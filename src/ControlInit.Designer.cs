using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelviRel {
	partial class ControlInit {
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.Panel panelInit;
		private System.Windows.Forms.ProgressBar progressBarInit;
		private System.Windows.Forms.Label labelInit;
		private Container components = null;
		public ControlInit() {
			InitializeComponent();
			mTitle = "Inicjacja danych";
		}
		protected override void Dispose( bool disposing ) {
			if ( disposing && components != null ) {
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
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer( this.components );
			this.panelInit = new System.Windows.Forms.Panel();
			this.labelInit = new System.Windows.Forms.Label();
			this.progressBarInit = new System.Windows.Forms.ProgressBar();
			this.panelInit.SuspendLayout();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Interval = 200;
			this.timer.Tick += new System.EventHandler( this.timer_Tick );
			// 
			// panelInit
			// 
			this.panelInit.Controls.Add( this.labelInit );
			this.panelInit.Controls.Add( this.progressBarInit );
			this.panelInit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelInit.Location = new System.Drawing.Point( 0, 0 );
			this.panelInit.Name = "panelInit";
			this.panelInit.Size = new System.Drawing.Size( 640, 320 );
			this.panelInit.TabIndex = 2;
			// 
			// labelInit
			// 
			this.labelInit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelInit.Location = new System.Drawing.Point( 120, 144 );
			this.labelInit.Name = "labelInit";
			this.labelInit.Size = new System.Drawing.Size( 400, 13 );
			this.labelInit.TabIndex = 0;
			this.labelInit.Text = "Wczytywanie parametrów...";
			// 
			// progressBarInit
			// 
			this.progressBarInit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.progressBarInit.Location = new System.Drawing.Point( 120, 160 );
			this.progressBarInit.Name = "progressBarInit";
			this.progressBarInit.Size = new System.Drawing.Size( 400, 23 );
			this.progressBarInit.TabIndex = 1;
			// 
			// ControlInit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.panelInit );
			this.Name = "ControlInit";
			this.Size = new System.Drawing.Size( 640, 320 );
			this.panelInit.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion
	}
}
