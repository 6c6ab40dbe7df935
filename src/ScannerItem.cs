using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace PelviRel
{
	/// <summary>
	/// Loads every row of the ScannerItems table into the static mList and looks items up by id in
	/// that list. Each item maps four columns to a device, a reader number, a mode and an outside
	/// flag, and SetData writes the enums as their integer values.
	/// </summary>
	public class ScannerItem : SqlBase
	{
		/// <summary>
		/// Replaced on each successful Select; Get searches it linearly.
		/// </summary>
		public static List<ScannerItem> mList = new List<ScannerItem>();
		public static long mUpdated = 0;
		private static string mTable = "ScannerItems";
		public Device mDevice = Device.Single;
		public int mReader = 0;
		public ModeKD mModeKD = ModeKD.EntryExit;
		public bool mModeOutside = false;

		private static string[] mFields = new string[] { "Device", "Reader", "ModeKD", "ModeOutside" };

		public enum Base : int
		{
			Device,
			Reader,
			ModeKD,
			ModeOutside
		}

		public ScannerItem()
		{
			mBase = new string[mFields.Length];
			mData = new string[mFields.Length];
		}

		protected override void SetData(int index)
		{
			switch ((Base)index)
			{
				case Base.Device: mData[index] = ((int)mDevice).ToString(); break;
				case Base.Reader: mData[index] = mReader.ToString(); break;
				case Base.ModeKD: mData[index] = ((int)mModeKD).ToString(); break;
				case Base.ModeOutside: mData[index] = Helper.ToBool(mModeOutside); break;
			}
		}

		public static void Select()
		{
			// On a failed query the list keeps its previous items.
			if (!ScannerItem.Select(mTable, mFields)) return;
			mList.Clear();
			while (ScannerItem.Read())
			{
				ScannerItem item = new ScannerItem();
				item.mId = ScannerItem.GetInt(0);
				// Columns are read as bytes, so device, reader and mode are cast back from their
				// stored integer form.
				item.mDevice = (Device)ScannerItem.GetByte(1);
				item.mReader = ScannerItem.GetByte(2);
				item.mModeKD = (ModeKD)ScannerItem.GetByte(3);
				item.mModeOutside = ScannerItem.GetBool(4);
				mList.Add(item);
			}
			CloseSelect();
			Helper.SetUpdated(ref mUpdated);
		}

		public static ScannerItem Get(int id)
		{
			foreach (ScannerItem item in mList)
				if (item.mId == id)
					return item;
			return null;
		}
	}
}
