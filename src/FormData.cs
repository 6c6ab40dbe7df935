/*
 * Remembers each window's position and size, keyed by form Name, in the static mList, which is
 * persisted through DataStream. Load fills the list from a stored group. Get applies a stored
 * entry to an opening form, or registers the form if it has no entry. Set copies a form's current
 * bounds back into its entry, and Save writes the whole list out.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace PelviRel
{
	public class FormData
	{
		public string mName = "";
		public int mLeft = 0;
		public int mTop = 0;
		public int mWidth = 0;
		public int mHeight = 0;

		static public List<FormData> mList = new List<FormData>();

		public FormData()
		{
		}

		public FormData(Form form)
		{
			mName = form.Name;
			mLeft = form.Left;
			mTop = form.Top;
			mWidth = form.Width;
			mHeight = form.Height;
		}

		public void SaveData(DataStream stream)
		{
			// Values are written in the order that LoadData reads them by index: name 0, left 1,
			// top 2, width 3, height 4.
			stream.AddData("Form");
			stream.AddValue(mName);
			stream.AddValue(mLeft);
			stream.AddValue(mTop);
			stream.AddValue(mWidth);
			stream.AddValue(mHeight);
		}

		public void LoadData(DataStreamItem item)
		{
			mName = item.GetString(0);
			mLeft = item.GetInt(1);
			mTop = item.GetInt(2);
			mWidth = item.GetInt(3);
			mHeight = item.GetInt(4);

			// An entry whose name is already in the list is not added, so the first loaded entry
			// for a form wins.
			foreach (FormData form in mList)
				if (form.mName == mName)
					return;

			mList.Add(this);
		}

		static public void Load(DataStreamGroup group)
		{
			foreach (DataStreamItem item in group.mItems)
				new FormData().LoadData(item);
		}

		static public void Save(DataStream stream)
		{
			stream.AddGroup("Forms");
			foreach (FormData form in mList)
				form.SaveData(stream);
			stream.EndGroup();
		}

		/// <summary>
		/// Only Sizable forms receive the stored width and height. Other forms keep their own size,
		/// and the position clamp below uses that size.
		/// </summary>
		static public void Get(Form form)
		{
			foreach (FormData data in mList)
				if (data.mName == form.Name)
				{
					form.StartPosition = FormStartPosition.Manual;
					if (form.FormBorderStyle == FormBorderStyle.Sizable)
					{
						form.Width = data.mWidth;
						form.Height = data.mHeight;
					}
					// Clamps the position to the virtual screen. Example: screen width 1920, form
					// width 800, stored left 1500. Since 1500 + 800 exceeds 1920, left becomes
					// 1120. A negative stored left becomes 0.
					if (data.mLeft < 0)
						form.Left = 0;
					else if (data.mLeft + form.Width > SystemInformation.VirtualScreen.Width)
						form.Left = SystemInformation.VirtualScreen.Width - form.Width;
					else 
						form.Left = data.mLeft;
					if (data.mTop < 0)
						form.Top = 0;
					else if (data.mTop + form.Height > SystemInformation.VirtualScreen.Height)
						form.Top = SystemInformation.VirtualScreen.Height - form.Height;
					else 
						form.Top = data.mTop;
					return;
				}
			// An unknown form is registered with its current bounds, so that Set can update it
			// later.
			mList.Add(new FormData(form));
		}

		/// <summary>
		/// Skips a minimized window. It only updates existing entries, so a form must have passed
		/// through Get first.
		/// </summary>
		static public void Set(Form form)
		{
			if (form.WindowState == FormWindowState.Minimized)
				return;
			foreach (FormData data in mList)
				if (data.mName == form.Name)
				{
					data.mTop = form.Top;
					data.mLeft = form.Left;
					data.mWidth = form.Width;
					data.mHeight = form.Height;
					return;
				}
		}
	}
}
