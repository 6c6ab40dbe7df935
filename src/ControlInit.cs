/*
 * Runs a staged startup load from a WinForms timer: each tick performs the one step chosen by
 * mInitType, then SetInitData moves to the next stage, updates the label and advances the progress
 * bar. Init resets the stage to Base and sizes the bar, and ShowModule starts the timer. After the
 * Cards step, SetInitDataEnd sets End, and the next tick stops the timer and shows the Connection
 * module.
 */
using System.Data;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelviRel {
	public partial class ControlInit : ControlModule {
		public enum InitType {
			Base = 0,
			Parameters = 1,
			Modules = 2,
			Login = 3,
			Logged = 4,
			Scanners = 5,
			AccessControl = 6,
			Groups = 7,
			Employees = 8,
			Cards = 9,
			EventsExportCheck = 10,
			EventsExport = 11,
			Cameras = 12,
			End = 13
		}
		Font mFont = new Font( "Microsoft Sans Serif", 8.25f );
		SolidBrush mBrushActivating = new SolidBrush( Color.DarkGreen );
		SolidBrush mBrushActivated = new SolidBrush( Color.Black );
		InitType mInitType = InitType.Base;
		bool mInitData = false;
		public override void ShowModule() {
			base.ShowModule();
			timer.Enabled = true;
		}
		private void timer_Tick( object sender, EventArgs e ) {
			// mInitData keeps a tick from starting while a step is still running, such as when the
			// FormBase dialog pumps messages.
			if ( mInitData ) return;
			mInitData = true;
			if ( mInitType == InitType.End ) {
				timer.Enabled = false;
				FormMain.mInstance.SetButtons();
				Module.Hide();
				Module.Set();
				Module.Show( "Connection" );
			}
			else {
				switch ( mInitType ) {
				case InitType.Base:
					while ( !SqlBase.Init() ) {
						// Cancelling the dialog returns with mInitData still set, so later ticks
						// skip and loading halts.
						if ( new FormBase().ShowDialog( FormMain.mInstance ) != DialogResult.OK ) return;
					}
					SqlBase.InitPhoto();
					SetInitData( "Wczytanie parametrów...", InitType.Parameters );
					break;
				case InitType.Parameters:
					Parameter.Select();
					if ( !SqlBaseUtility.Check() ) return;
					Expert.CheckTrial();
					if ( !Settings.mModuleDE ) {
						MessageBox.Show( this, "Okres wersji trial się zakończył!\nLicencja na obsługę programu \"Door Expert\" nie została zakupiona.\nDziękujemy za używanie naszego oprogramowania.", "Door Expert", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
						FormMain.mInstance.SetCloseSilent();
						FormMain.mInstance.Close();
						return;
					}
					SetInitData( "Wczytanie danych modułów...", InitType.Modules );
					break;
				case InitType.Modules:
					Module.InitModules();
					SetInitData( "Wczytanie grup...", InitType.Groups );
					break;
				case InitType.Groups:
					Group.Select();
					SetInitData( "Wczytanie pracowników...", InitType.Employees );
					break;
				case InitType.Employees:
					Employee.Select();
					SetInitData( "Wczytanie kart...", InitType.Cards );
					break;
				case InitType.Cards:
					Card.Select();
					SetInitDataEnd();
					break;
				}
				mInitData = false;
			}
		}
		#region Init
		public void Stop() {
			timer.Enabled = false;
			panelInit.Visible = false;
		}
		public void Start() {
			timer.Enabled = true;
			panelInit.Visible = true;
		}
		public override void Init() {
			SetInitData( "Łączenie z bazą...", InitType.Base );
		}
		public void SetInitData( string title, InitType initType ) {
			SetInitData( title, initType, 0 );
		}
		public void SetInitData( string title, InitType initType, int skip ) {
			// Maximum becomes 13, but only Base, Parameters, Modules, Groups, Employees and Cards
			// are run, so Value climbs from 1 to 6 and SetInitDataEnd fills the rest.
			if ( initType == InitType.Base ) progressBarInit.Maximum = (int)InitType.End;
			labelInit.Text = title;
			mInitType = initType;
			// skip lets a caller pass over stages, and a Value above Maximum makes ProgressBar
			// throw.
			progressBarInit.Value += skip + 1;
			labelInit.Invalidate();
			progressBarInit.Invalidate();
		}
		public void SetInitDataEnd() {
			// The slower last tick leaves the full bar on screen for 500 ms before the module
			// switch.
			timer.Interval = 500;
			mInitType = InitType.End;
			progressBarInit.Value = progressBarInit.Maximum;
			progressBarInit.Invalidate();
		}
		#endregion
	}
}
