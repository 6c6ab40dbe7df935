/*
 * Fills the IP text box from Settings.mIp when the control loads.
 */
using System;
using System.Windows.Forms;


namespace PelviRel {
	public partial class ControlProperties : UserControl {
		private void ControlProperties_Load( object sender, EventArgs e ) {
			textBoxIp.Text = Settings.mIp;
		}
	}
}
