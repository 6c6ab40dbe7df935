/*
 * Keeps every row of the Parameters table as a name/value object in the static mList, which acts
 * as an in-memory cache over the SqlBase persistence. Select loads all rows and hands recognised
 * names to SqlBaseUtility and Expert, then calls Expert.Set once every row is in. Get, GetValue,
 * Set and the static Update search mList by name and use the first match. "Code" rows hold values
 * encrypted by Helper.Code, and mCode holds the decrypted value split on '|'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace PelviRel
{
	public class Parameter : SqlBase
	{
		public static List<Parameter> mList = new List<Parameter>();
		private static string mTable = "Parameters";
		public string mName = "";
		public string mValue = "";
		/// <summary>
		/// Decrypted fields of a "Code" row, the first being its kind such as "Activation" or
		/// "Block"; null for ordinary parameters.
		/// </summary>
		public string[] mCode = null;

		/// <summary>
		/// Column order must match the Base enum, because SetData indexes mData by Base values.
		/// </summary>
		private static string[] mFields = new string[] { "Name", "Value" };

		public Parameter()
		{
			mBase = new string[mFields.Length];
			mData = new string[mFields.Length];
		}

		protected override void SetData(int index)
		{
			switch ((Base)index)
			{
				case Base.Name : mData[index] = mName; break;
				case Base.Value: mData[index] = mValue; break;
			}
		}

		public void Insert()
		{
			// The object joins mList only after the insert call, so the cache mirrors the rows
			// written through this class.
			Insert(mTable, mFields, SetData());
			mList.Add(this);
		}

		/// <summary>
		/// Only the Value column is refreshed and written; a row's name is never changed after
		/// insert.
		/// </summary>
		public void Update()
		{
			SetData((int)Base.Value);
			base.Update(mTable, mFields, (int)Base.Value);
		}

		public static void Select()
		{
			if (!Parameter.Select(mTable, mFields)) return;
			while (Parameter.Read())
			{
				Parameter parameter = new Parameter();
				// Column 0 is the id, followed by the fields in mFields order.
				parameter.mId = Parameter.GetInt(0);
				parameter.mName = Parameter.GetString(1);
				parameter.mValue = Parameter.GetString(2);
				parameter.SetBase(parameter.SetData());
				mList.Add(parameter);
				switch (parameter.mName)
				{
					case "BaseVersion": SqlBaseUtility.mVersionFromBase = parameter.mValue; break;
					case "Installation": Expert.SetInstalation(parameter.mValue); break;
					case "CompanyName": Expert.mCompanyName = parameter.mValue; break;
					case "CompanyAddress": Expert.mCompanyAddress = parameter.mValue; break;
					case "Code": Expert.Code(parameter); break;
				}
			}
			// Expert.Set runs after the read loop so that it sees every parameter loaded above.
			CloseSelect();
			Expert.Set();
		}

		public enum Parameters
		{
			BaseVersion,
			Night,
			WorkingInAbsence
		}

		public enum Base : int
		{
			Name,
			Value
		}

		/// <summary>
		/// Matches on the enum member's name, so Parameters.Night looks for "Night". It writes
		/// whatever mValue is already set, and does nothing when no such row exists.
		/// </summary>
		public static void Update(Parameters value)
		{
			string name = value.ToString();
			foreach (Parameter parameter in mList)
				if (parameter.mName == name)
				{
					parameter.Update();
					
					return;
				}
		}

		public static void AddCode(string value)
		{
			Parameter parameter = new Parameter();
			parameter.mName = "Code";
			// mCode is filled by decrypting the stored value back, so its first field is
			// "Activation".
			parameter.mValue = Helper.Code("Activation|" + value);
			parameter.mCode = Helper.Decode(parameter.mValue).Split('|');
			parameter.Insert();
		}

		/// <summary>
		/// Replaces the first "Code" row whose first field is "Block", otherwise inserts a new one.
		/// A new row is found by later calls only if data itself starts with the field "Block".
		/// </summary>
		public static void SetCodeBlock(string data)
		{
			foreach (Parameter parameter in mList)
				if (parameter.mName == "Code" && parameter.mCode[0] == "Block")
				{
					parameter.mValue = Helper.Code(data);
					parameter.Update();
					return;
				}

			Parameter newParameter = new Parameter();
			newParameter.mName = "Code";
			newParameter.mValue = Helper.Code(data);
			newParameter.mCode = Helper.Decode(newParameter.mValue).Split('|');
			newParameter.Insert();
		}

		public static void AddComapnyCode()
		{
			Parameter parameter = new Parameter();
			parameter.mName = "Code";
			parameter.mValue = Helper.Code("Company|" + Expert.mCompanyNumber);
			parameter.Insert();
		}

		public static void Set(string name, string value)
		{
			Parameter p = Get(name);
			if (p != null)
			{
				p.mValue = value;
				p.Update();
			}
			else
			{
				p = new Parameter();
				p.mName = name;
				p.mValue = value;
				p.Insert();
			}
		}

		/// <summary>
		/// Returns the first row with that name, or null.
		/// </summary>
		public static Parameter Get(string name)
		{
			foreach (Parameter parameter in mList)
				if (parameter.mName == name)
					return parameter;
			return null;
		}

		/// <summary>
		/// A missing name and an empty value both give an empty string.
		/// </summary>
		public static string GetValue(string name)
		{
			foreach (Parameter parameter in mList)
				if (parameter.mName == name)
					return parameter.mValue;
			return "";
		}
	}
}
