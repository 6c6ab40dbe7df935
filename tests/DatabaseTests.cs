/*
 * Drives the database layer and the main window's start against a fresh database in each test.
 * Desk.Answer queues a reply to the next modal window before the code that opens it runs.
 * Desk.Pump spins the message loop until the Connection module reports mInit, or returns false
 * once its timeout passes.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PelviRel.Tests
{
	public class DatabaseTests
	{
		[Fact]
		public void DatabaseSettings_AreAskedForWhileTheDatabaseFails_AndSavedCoded()
		{
			string folder = Desk.NewDatabase();
			// A folder that does not exist makes the connection fail, so the program asks for
			// database settings, and the answer points it back at the real folder.
			Settings.mBaseSource = Path.Combine(folder, "missing");
			Settings.mBaseUser = "";
			Settings.mBasePassword = "";
			System.Collections.Generic.List<string> asked = Desk.Answer(form =>
			{
				form.Controls["textBoxSource"].Text = folder;
				form.Controls["textBoxUser"].Text = "operator";
				form.Controls["textBoxPassword"].Text = "tajne";
				((Button)form.Controls["buttonOk"]).PerformClick();
			});

			FormMain main = Desk.StartToConnection();
			Desk.Stop(main);
			// Asked only once: after the answer the connection succeeds and init reaches the
			// Connection module.
			Assert.Equal(new[] { "Ustawienia bazy danych" }, asked);
			string saved = File.ReadAllText(Settings.mDataPath + "DoorExpert.dat");
			Assert.Contains("Source \"" + folder + "\"", saved);
			// The user is saved coded under the #User key, and the password appears nowhere in
			// readable form.
			Assert.Contains("#User \"" + Helper.Code("operator") + "\"", saved);
			Assert.DoesNotContain("tajne", saved);
		}

		[Fact]
		public void Init_HaltsOnCancel_AndOnADatabaseOfAnotherVersion()
		{
			string folder = Desk.NewDatabase();
			Settings.mBaseSource = Path.Combine(folder, "missing");
			Desk.Answer(form => ((Button)form.Controls["buttonCancel"]).PerformClick());
			FormMain main = Desk.Start();
			// After cancel, init must not complete within three seconds, so Pump returns false.
			Assert.False(Desk.Pump(() => Module.mConnection != null && Module.mConnection.mInit, 3));
			Desk.Stop(main);

			Desk.NewDatabase();
			// A version that differs from the database's stops init after a message box titled
			// with the program title.
			Settings.mBaseVersion = "2.0";
			System.Collections.Generic.List<string> told = Desk.Answer(form => form.Close());
			main = Desk.Start();
			Assert.False(Desk.Pump(() => Module.mConnection != null && Module.mConnection.mInit, 3));
			Desk.Stop(main);
			Assert.Equal(new[] { Settings.mTitle }, told);
		}

		[Fact]
		public void Rows_AreInsertedSelectedUpdatedAndDeletedThroughTheProgramsClasses()
		{
			Desk.NewDatabase();
			Group firm = new Group();
			firm.mName = "Firma";
			firm.Insert();
			Group it = new Group();
			it.mName = "IT";
			it.mParent = firm;
			it.Insert();

			Group.mList.Clear();
			Group.Select();
			Assert.Same(Group.Get(firm.mId), Group.Get(it.mId).mParent);
			Group.Get(it.mId).mName = "Informatycy";
			Group.Get(it.mId).Update(Group.Base.Name);
			Group.mList.Clear();
			Group.Select();
			Assert.Equal("Informatycy", Group.Get(it.mId).mName);
			Group.Get(it.mId).Delete();
			Group.mList.Clear();
			Group.Select();
			Assert.Null(Group.Get(it.mId));

			// Licence.Update writes only the fields that differ from what was read.
			Licence licence = new Licence();
			licence.mCode = "A";
			licence.Insert();
			// A second row is inserted directly, so the assertions can show that Update changed
			// only its own row's Licence field, while LastUse stays 1900-01-01 on both rows and
			// the other row keeps B.
			Desk.Add("Licences", "Licence", "B");
			licence.mCode = "C";
			licence.Update();
			Assert.True(SqlBase.Select("Licences", new[] { "Licence", "LastUse" }));
			Assert.True(SqlBase.Read());
			Assert.Equal("C", SqlBase.GetString(1));
			Assert.Equal(new DateTime(1900, 1, 1), SqlBase.GetDateTime(2));
			Assert.True(SqlBase.Read());
			Assert.Equal("B", SqlBase.GetString(1));
			Assert.Equal(new DateTime(1900, 1, 1), SqlBase.GetDateTime(2));
			Assert.False(SqlBase.Read());
			SqlBase.CloseSelect();
		}

		[Fact]
		public void AReadOnAnotherThread_DoesNotDisturbAnOpenReader()
		{
			Desk.NewDatabase();
			Desk.Seed();
			Assert.True(SqlBase.Select("Employees", new[] { "Name" }));
			Assert.True(SqlBase.Read());
			Assert.Equal("Adam", SqlBase.GetString(1));

			// Employee.Select runs on another thread while this thread's reader is still open, and
			// the reader must still yield the next row afterwards.
			Thread presence = new Thread(Employee.Select);
			presence.Start();
			presence.Join();

			Assert.Equal(2, Employee.mList.Count);
			Assert.True(SqlBase.Read());
			Assert.Equal("Ewa", SqlBase.GetString(1));
			SqlBase.CloseSelect();
		}
	}
}
