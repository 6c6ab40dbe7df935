using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PelviRel
{
	/// <summary>
	/// Base of every table row class. Each row has its id in mId; mData holds the fields as they are
	/// to be written, mBase as they were last read or written. Every statement opens its own
	/// connection, and the open reader belongs to the calling thread, so the presence refresh on its
	/// worker thread and an update on the UI thread never share one.
	/// </summary>
	public abstract class SqlBase
	{
		public int mId = 0;
		public string[] mBase;
		public string[] mData;

		private static string mConnection = "";
		private static string mConnectionPhoto = "";

		[ThreadStatic]
		private static IDataReader mReader;

		protected abstract void SetData(int index);

		public string[] SetData()
		{
			for (int i = 0; i < mData.Length; i++)
				SetData(i);
			return mData;
		}

		public void SetBase(string[] data)
		{
			data.CopyTo(mBase, 0);
		}

		private static string GetConnection(string catalog)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
			builder.DataSource = Settings.mBaseSource;
			builder.InitialCatalog = catalog;
			if (Settings.mBaseUser != "")
			{
				builder.UserID = Settings.mBaseUser;
				builder.Password = Settings.mBasePassword;
			}
			else
				builder.IntegratedSecurity = true;
			return builder.ConnectionString;
		}

		private static SqlConnection Open(string connection)
		{
			SqlConnection sql = new SqlConnection(connection);
			try
			{
				sql.Open();
			}
			catch
			{
				sql.Dispose();
				throw;
			}
			return sql;
		}

		/// <summary>
		/// Answers whether the Expert catalog on Settings' server opens.
		/// </summary>
		public static bool Init()
		{
			mConnection = GetConnection(Settings.mBaseExpert);
			try
			{
				Open(mConnection).Dispose();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Opens the photo catalog once; without it employees are shown without photos.
		/// </summary>
		public static void InitPhoto()
		{
			mConnectionPhoto = GetConnection(Settings.mBaseExpertPhoto);
			try
			{
				Open(mConnectionPhoto).Dispose();
			}
			catch
			{
			}
		}

		public static bool Select(string table, string[] fields)
		{
			return Select(table, fields, "");
		}

		/// <summary>
		/// Column 0 of the result is the row id, field i is column i + 1. The filter is SQL as the
		/// caller gives it.
		/// </summary>
		public static bool Select(string table, string[] fields, string filter)
		{
			string sql = "SELECT Id, " + string.Join(", ", fields) + " FROM " + table + (filter != "" ? " WHERE " + filter : "") + " ORDER BY Id";
			SqlConnection connection = null;
			try
			{
				connection = Open(mConnection);
				mReader = new SqlCommand(sql, connection).ExecuteReader(CommandBehavior.CloseConnection);
				return true;
			}
			catch
			{
				if (connection != null)
					connection.Dispose();
				mReader = null;
				return false;
			}
		}

		public static bool Read()
		{
			return mReader.Read();
		}

		public static void CloseSelect()
		{
			mReader.Close();
			mReader = null;
		}

		public static int GetInt(int col)
		{
			return mReader.IsDBNull(col) ? 0 : Convert.ToInt32(mReader.GetValue(col));
		}

		public static long GetLong(int col)
		{
			return mReader.IsDBNull(col) ? 0 : Convert.ToInt64(mReader.GetValue(col));
		}

		public static short GetShort(int col)
		{
			return mReader.IsDBNull(col) ? (short)0 : Convert.ToInt16(mReader.GetValue(col));
		}

		public static byte GetByte(int col)
		{
			return mReader.IsDBNull(col) ? (byte)0 : Convert.ToByte(mReader.GetValue(col));
		}

		public static bool GetBool(int col)
		{
			return mReader.IsDBNull(col) ? false : Convert.ToBoolean(mReader.GetValue(col));
		}

		public static string GetString(int col)
		{
			return mReader.IsDBNull(col) ? "" : Convert.ToString(mReader.GetValue(col));
		}

		/// <summary>
		/// NULL gives 1900-01-01, the date the row classes use for "none".
		/// </summary>
		public static DateTime GetDateTime(int col)
		{
			return mReader.IsDBNull(col) ? new DateTime(1900, 1, 1) : Convert.ToDateTime(mReader.GetValue(col));
		}

		private static int Execute(string sql, string[] values, bool scalar)
		{
			using (SqlConnection connection = Open(mConnection))
			{
				SqlCommand command = new SqlCommand(sql, connection);
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				return scalar ? Convert.ToInt32(command.ExecuteScalar()) : command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Writes a new row; mId becomes its id and mBase what was written.
		/// </summary>
		public void Insert(string table, string[] fields, string[] data)
		{
			string values = "";
			for (int i = 0; i < fields.Length; i++)
				values += (i > 0 ? ", " : "") + "@p" + i;
			mId = Execute("INSERT INTO " + table + " (" + string.Join(", ", fields) + ") VALUES (" + values + "); SELECT SCOPE_IDENTITY()", data, true);
			SetBase(data);
		}

		/// <summary>
		/// Writes field index from mData.
		/// </summary>
		public void Update(string table, string[] fields, int index)
		{
			Execute("UPDATE " + table + " SET " + fields[index] + " = @p0 WHERE Id = @p1", new string[] { mData[index], mId.ToString() }, false);
			mBase[index] = mData[index];
		}

		/// <summary>
		/// Writes every field of data that differs from mBase.
		/// </summary>
		public void Update(string table, string[] fields, string[] data)
		{
			string set = "";
			List<string> values = new List<string>();
			for (int i = 0; i < fields.Length; i++)
				if (data[i] != mBase[i])
				{
					set += (values.Count > 0 ? ", " : "") + fields[i] + " = @p" + values.Count;
					values.Add(data[i]);
				}
			if (values.Count == 0)
				return;
			values.Add(mId.ToString());
			Execute("UPDATE " + table + " SET " + set + " WHERE Id = @p" + (values.Count - 1), values.ToArray(), false);
			SetBase(data);
		}

		public void Delete(string table)
		{
			Execute("DELETE FROM " + table + " WHERE Id = @p0", new string[] { mId.ToString() }, false);
		}

		/// <summary>
		/// The photo of the employee with this row's id, from the photo catalog; null when there is
		/// none or it can't be read.
		/// </summary>
		public Image GetEmployeePhoto()
		{
			try
			{
				using (SqlConnection connection = Open(mConnectionPhoto))
				{
					SqlCommand command = new SqlCommand("SELECT Photo FROM Photos WHERE Employee = @p0", connection);
					command.Parameters.AddWithValue("@p0", mId);
					byte[] photo = command.ExecuteScalar() as byte[];
					// The stream stays open, as the image reads from it while it lives.
					return photo != null ? Image.FromStream(new MemoryStream(photo)) : null;
				}
			}
			catch
			{
				return null;
			}
		}
	}

	public class SqlBaseUtility
	{
		public static string mVersionFromBase = "";

		/// <summary>
		/// False, after telling the user, when the database's version is not the program's.
		/// </summary>
		public static bool Check()
		{
			if (mVersionFromBase == Settings.mBaseVersion)
				return true;
			MessageBox.Show("Wersja bazy danych (" + mVersionFromBase + ") nie jest zgodna z wersją programu (" + Settings.mBaseVersion + ").\nInicjacja danych została przerwana.", Settings.mTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
	}
}
