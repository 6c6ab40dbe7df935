/*
 * Reads licence rows from the Licences table, decodes each code into LicenceData and keeps the
 * last row whose details match as the static mMatch. A match that is not generated is handed to
 * Expert.LicenceCheck. Set encodes new data, inserts it as a row and makes it the match.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

namespace PelviRel
{
	public class Licence : SqlBase
	{
		/// <summary>
		/// Last matching row found by Select, or the licence stored by Set; stays null until one of
		/// them assigns it.
		/// </summary>
		public static Licence mMatch = null;
		/// <summary>
		/// Becomes true once Select reads any row, whether or not that row matches.
		/// </summary>
		public static bool mExist = false;

		private static string mTable = "Licences";
		public string mCode = "";
		public LicenceData mDetails = new LicenceData();
		public DateTime mLastUse = new DateTime(1900, 1, 1);

		private static string[] mFields = new string[] { "Licence", "LastUse" };

		public Licence()
		{
			mBase = new string[mFields.Length];
			mData = new string[mFields.Length];
		}

		protected override void SetData(int index)
		{
			switch ((Base)index)
			{
				case Base.Licence: mData[index] = mCode; break;
				case Base.LastUse: mData[index] = Helper.ToDateTime(mLastUse); break;
			}
		}

		public void Insert()
		{
			Insert(mTable, mFields, SetData());
		}

		public void Update()
		{
			Update(mTable, mFields, SetData());
		}

		public void Update(Base index)
		{
			SetData((int)index);
			Update(mTable, mFields, (int)index);
		}

		public static void Select()
		{
			// Returns early when the query cannot be opened, so mMatch and mExist keep their
			// earlier values.
			if (!Licence.Select(mTable, mFields)) return;
			while (Licence.Read())
			{
				mExist = true;
				Licence licence = new Licence();
				licence.mId = Licence.GetInt(0);
				licence.mCode = Licence.GetString(1);
				licence.mLastUse = Licence.GetDateTime(2);
				licence.mDetails.Set(Helper.Decode(licence.mCode));
				if (licence.mDetails.Match())
				{
					mMatch = licence;
					// Fills mData from the fields and passes it to SetBase.
					licence.SetBase(licence.SetData());
				}
			}
			CloseSelect();
			if (mMatch != null && !mMatch.mDetails.Generated())
				Expert.LicenceCheck(mMatch);
		}

		public static bool Corrected()
		{
			// True only when a match exists and its details report Generated.
			return (mMatch == null || !mMatch.mDetails.Generated()) ? false : true;
		}

		public static void Set(string data)
		{
			Licence licence = new Licence();
			licence.mCode = Helper.Code(data);
			licence.Insert();
			mMatch = licence;
		}

		public enum Base : int
		{
			Licence,
			LastUse
		}
	}
}
