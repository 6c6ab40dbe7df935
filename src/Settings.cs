/*
 * Holds application-wide settings as static fields and persists part of them to a data file in the
 * user's application data folder. Load reads the file's Base, Data and Forms groups into the
 * fields and into FormData; Save writes them back in the same group layout. User name and password
 * pass through Helper.Code when saved and Helper.Decode when loaded. Values left at their defaults
 * are omitted from the file, so Load leaves those defaults in place.
 */
using System;

namespace PelviRel
{
	public class Settings
	{
		public const string mVersion = "3.0.9";
		public static string mCode = "de";
		public static string mTitle = "Door Expert";
		public static string mName = "DoorExpert";
		public static string mBaseVersion = "1.32";
		public static string mIp = "192.168.1.100";
		public static string mServicePassword = "";
		public static string mProgramPath = "";
		public static string mDataPath = "";
		public static string mBaseSource = "";
		public static string mBaseUser = "";
		public static string mBasePassword = "";
		public static string mBaseExpert = "Expert";
		public static string mBaseExpertPhoto = "ExpertPhoto";
		public static string mCompanyName = "";
		public static string mCompanyAddress = "";
		public static string mCompanyNumber = "";
		public static bool mModuleDE = true;
		public static bool mTrial = false;
		public static int mTrialDays = 0;
		public static int mTrialMaxDays = 45;
		public static Parameter mTrialParameter;
		public static string[] mTrialData;
		public static DateTime mTrialLast;
		public static string mUpdate = "";
		public static bool mUpdateWhenClose = false;
		public static string mDecimalSeparator = ".";

		public static void Load()
		{
			// Taken from the process's current directory, so it depends on where the program was
			// started.
			mProgramPath = System.IO.Directory.GetCurrentDirectory();

			mDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Teltalix", mName) + System.IO.Path.DirectorySeparatorChar;
			// Creates the folder if it does not exist, so the data file can be read and written
			// there.
			System.IO.Directory.CreateDirectory(mDataPath);

			DataStream ds = new DataStream(mDataPath + mName + ".dat");

			// Unknown group names are ignored; the cast assumes each known item is a group.
			foreach (DataStreamItem item in ds.mRoot.mItems)
			{
				switch (item.mName)
				{
					case "Base"  : LoadBase((DataStreamGroup)item); break;
					case "Data"  : LoadData((DataStreamGroup)item); break;
					case "Forms" : FormData.Load((DataStreamGroup)item); break;
				}
			}
		}

		private static void LoadData(DataStreamGroup group)
		{
			foreach (DataStreamItem item in group.mItems)
			{
				switch (item.mName)
				{
					case "Ip": item.Get(ref mIp); break;
					case "ServicePassword": item.Get(ref mServicePassword); break;
				}
			}
		}

		private static void LoadBase(DataStreamGroup group)
		{
			foreach (DataStreamItem item in group.mItems)
			{
				switch (item.mName)
				{
					case "Source": item.Get(ref mBaseSource); break;
					case "BaseExpert": item.Get(ref mBaseExpert); break;
					case "BaseExpertPhoto": item.Get(ref mBaseExpertPhoto); break;
					case "#User": item.Get(ref mBaseUser);
						// An empty value is kept as is rather than decoded.
						if (mBaseUser != "")
							mBaseUser = Helper.Decode(mBaseUser);
						break;
					case "#Password": item.Get(ref mBasePassword);
						if (mBasePassword != "")
							mBasePassword = Helper.Decode(mBasePassword);
						break;
				}
			}
		}

		public static void Save()
		{
			DataStream ds = new DataStream();

			ds.AddGroup("Base");
			if (mBaseSource != "") ds.AddData("Source", mBaseSource);
			if (mBaseExpert != "Expert") ds.AddData("BaseExpert", mBaseExpert);
			if (mBaseExpertPhoto != "ExpertPhoto") ds.AddData("BaseExpertPhoto", mBaseExpertPhoto);
			// User and password keys are always written, as empty strings when unset, unlike
			// Source and the base names, which appear only when changed from their defaults.
			ds.AddData("#User", mBaseUser != "" ? Helper.Code(mBaseUser) : "");
			ds.AddData("#Password", mBasePassword != "" ? Helper.Code(mBasePassword) : "");
			ds.EndGroup();

			ds.AddGroup("Data");
			ds.AddData("Ip", mIp);
			if (mServicePassword != "") ds.AddData("ServicePassword", mServicePassword);
			ds.EndGroup();

			FormData.Save(ds);

			ds.Save(mDataPath + mName + ".dat", mName + ".dat");
		}
	}
}
