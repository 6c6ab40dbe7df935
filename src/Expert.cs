using System;

namespace PelviRel
{
	/// <summary>
	/// The installation's data from the Parameters rows, and its trial and licence state.
	/// "Code" rows hold coded records "Kind|field|...": "Company|number", "Trial|program|start|last
	/// use" and "Block|program" once the trial has ended.
	/// </summary>
	public class Expert
	{
		public static string mInstalation = "";
		public static string mCompanyName = "";
		public static string mCompanyAddress = "";
		public static string mCompanyNumber = "";
		public static bool mBlock = false;

		public static void SetInstalation(string instalation)
		{
			mInstalation = instalation;
		}

		public static void Code(Parameter parameter)
		{
			parameter.mCode = Helper.Decode(parameter.mValue).Split('|');
			string[] code = parameter.mCode;
			switch (code[0])
			{
				case "Company": mCompanyNumber = code[1]; break;
				case "Trial":
					if (code[1] == Settings.mCode)
					{
						Settings.mTrialParameter = parameter;
						Settings.mTrialData = code;
					}
					break;
				case "Block":
					if (code[1] == Settings.mCode)
						mBlock = true;
					break;
			}
		}

		public static void Set()
		{
			Settings.mCompanyName = mCompanyName;
			Settings.mCompanyAddress = mCompanyAddress;
			Settings.mCompanyNumber = mCompanyNumber;
		}

		/// <summary>
		/// A licence that matches this program and installation lifts the trial. Otherwise the
		/// first start records the trial's start and every start its last use; past mTrialMaxDays,
		/// or with the clock before the last use, the program is blocked for good.
		/// </summary>
		public static void CheckTrial()
		{
			if (mInstalation == "")
			{
				mInstalation = Guid.NewGuid().ToString();
				Parameter.Set("Installation", mInstalation);
			}

			Licence.Select();
			if (Licence.mMatch != null)
			{
				Settings.mTrial = false;
				return;
			}

			Settings.mTrial = true;
			DateTime now = DateTime.Now;
			DateTime start = now;
			Settings.mTrialLast = now;
			if (Settings.mTrialParameter != null)
			{
				start = new DateTime(Helper.ParseLongHex(Settings.mTrialData[2]));
				Settings.mTrialLast = new DateTime(Helper.ParseLongHex(Settings.mTrialData[3]));
			}
			Settings.mTrialDays = (now - start).Days;

			if (mBlock || Settings.mTrialDays > Settings.mTrialMaxDays || now < Settings.mTrialLast)
			{
				Settings.mModuleDE = false;
				if (!mBlock)
					Parameter.SetCodeBlock("Block|" + Settings.mCode);
				mBlock = true;
				return;
			}

			string data = "Trial|" + Settings.mCode + "|" + start.Ticks.ToString("X") + "|" + now.Ticks.ToString("X");
			if (Settings.mTrialParameter == null)
			{
				Settings.mTrialParameter = new Parameter();
				Settings.mTrialParameter.mName = "Code";
			}
			Settings.mTrialParameter.mValue = Helper.Code(data);
			Settings.mTrialParameter.mCode = data.Split('|');
			if (Settings.mTrialParameter.mId == 0)
				Settings.mTrialParameter.Insert();
			else
				Settings.mTrialParameter.Update();
			Settings.mTrialData = Settings.mTrialParameter.mCode;
			Settings.mTrialLast = now;
		}

		/// <summary>
		/// A matching licence that was not generated for good is kept only while the clock does not
		/// stand before its last use, which is recorded at each start.
		/// </summary>
		public static void LicenceCheck(Licence licence)
		{
			if (DateTime.Now < licence.mLastUse)
			{
				Licence.mMatch = null;
				return;
			}
			licence.mLastUse = DateTime.Now;
			licence.Update(Licence.Base.LastUse);
		}
	}

	/// <summary>
	/// What a licence holds, decoded: "program|installation|generated (1 or 0)".
	/// </summary>
	public class LicenceData
	{
		public string mProgram = "";
		public string mInstalation = "";
		public bool mGenerated = false;

		public void Set(string data)
		{
			string[] items = data.Split('|');
			mProgram = items[0];
			mInstalation = items.Length > 1 ? items[1] : "";
			mGenerated = items.Length > 2 && Helper.ToBool(items[2]);
		}

		public bool Match()
		{
			return mProgram == Settings.mCode && mInstalation != "" && mInstalation == Expert.mInstalation;
		}

		public bool Generated()
		{
			return mGenerated;
		}
	}
}
