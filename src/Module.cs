/*
 * Creates the screen modules, docks each one hidden into the main form's module panel, and
 * switches which one is visible by name. Init must run first to add the initial module;
 * InitModules then builds the connection and door modules, and Set adds them to the panel. Show
 * hides the current module before showing and focusing the new one.
 */
using System.Windows.Forms;

namespace PelviRel
{
	public class Module
	{
		private static ControlModule mShow;

		public static ControlInit mInit;
		public static ControlConnection mConnection;
		public static ControlDoor mDoor;

		public static void Init()
		{
			mInit = new ControlInit();
			SetModule(FormMain.mInstance.panelModule, mInit);
		}

		public static void InitModules()
		{
			mConnection = new ControlConnection();
			mDoor = new ControlDoor();
		}

		public static void Set()
		{
			SetModule(FormMain.mInstance.panelModule, mConnection);
			SetModule(FormMain.mInstance.panelModule, mDoor);
		}

		private static void SetModule(Panel panel, ControlModule module)
		{
			// Skips modules not yet created, for example when Set runs before InitModules.
			if (module == null)
				return;
			module.Dock = DockStyle.Fill;
			module.Visible = false;
			panel.Controls.Add(module);
		}

		public static ControlModule Get(string name)
		{
			switch (name)
			{
				case "Init": return mInit;
				case "Connection": return mConnection;
				case "Door": return mDoor;
			}
			return null;
		}

		public static void Show(string name)
		{
			ControlModule show = null;
			switch (name)
			{
				case "Init": show = mInit; break;
				case "Connection": show = mConnection; break;
				case "Door": show = mDoor; break;
				default: return;
			}

			if (mShow == show)
				return;
			if (mShow != null)
				mShow.HideModule();
			mShow = show;
			mShow.ShowModule();
			mShow.Focus();
		}

		public static void Hide()
		{
			if (mShow != null)
				mShow.HideModule();
		}
	}
}
