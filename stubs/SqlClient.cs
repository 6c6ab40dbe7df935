// Stand-in for SQL Server's client (System.Data.SqlClient), which has no server to talk to here.
// Compiled into the program instead of the framework's when building off Windows (see DoorExpert.csproj),
// it hands every statement on to SQLite through Mono.Data.Sqlite. Its Data Source is a folder and each
// catalog a file "<catalog>.db" in it: a folder that doesn't exist fails the connection, a catalog file
// that doesn't exist is created from the program's Schema.sql. Only the T-SQL that SQLite lacks is
// translated. User and password are not checked.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
	public class SqlConnection : IDisposable
	{
		internal SqliteConnection mConnection;
		private string mFolder;
		private string mFile;

		public SqlConnection(string connection)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connection;
			mFolder = builder["Data Source"].ToString();
			mFile = Path.Combine(mFolder, builder["Initial Catalog"] + ".db");
			mConnection = new SqliteConnection("Data Source=" + mFile);
		}

		public void Open()
		{
			if (mFolder == "" || !Directory.Exists(mFolder))
				throw new InvalidOperationException("Nie znaleziono serwera bazy danych: " + mFolder);
			bool create = !File.Exists(mFile);
			mConnection.Open();
			if (!create)
				return;
			string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql"));
			foreach (string batch in schema.Replace("\r", "").Split(new string[] { "\nGO\n" }, StringSplitOptions.RemoveEmptyEntries))
				new SqlCommand(batch, this).ExecuteNonQuery();
		}

		public void Close()
		{
			mConnection.Close();
		}

		public void Dispose()
		{
			mConnection.Dispose();
		}
	}

	public class SqlCommand
	{
		private SqliteCommand mCommand;

		public SqlCommand(string text, SqlConnection connection)
		{
			text = text.Replace("INT IDENTITY(1,1) PRIMARY KEY", "INTEGER PRIMARY KEY AUTOINCREMENT").Replace("(MAX)", "").Replace("SCOPE_IDENTITY()", "last_insert_rowid()");
			mCommand = new SqliteCommand(text, connection.mConnection);
		}

		public SqliteParameterCollection Parameters
		{
			get { return mCommand.Parameters; }
		}

		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			return mCommand.ExecuteReader(behavior);
		}

		public int ExecuteNonQuery()
		{
			return mCommand.ExecuteNonQuery();
		}

		public object ExecuteScalar()
		{
			return mCommand.ExecuteScalar();
		}
	}
}
