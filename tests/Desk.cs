using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using PelviRel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelviRel.Tests
{
	/// <summary>
	/// Runs the program as one process runs it: a fresh database of the stand-in, settings pointed
	/// at this machine, the main window started as Program.Main starts it, its messages pumped.
	/// </summary>
	static class Desk
	{
		/// <summary>
		/// A table row written through SqlBase.Insert, for tables the program only reads.
		/// </summary>
		class Row : SqlBase
		{
			public Row(int count)
			{
				mBase = new string[count];
				mData = new string[count];
			}

			protected override void SetData(int index)
			{
			}
		}

		public static string Folder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "DoorExpertTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// A new empty database and the state of a program that has not read it yet.
		/// </summary>
		public static string NewDatabase()
		{
			string folder = Folder();
			Settings.mBaseSource = folder;
			Settings.mBaseVersion = "1.32";
			Settings.mIp = "127.0.0.1";
			Settings.mDataPath = Folder() + Path.DirectorySeparatorChar;
			Settings.mProgramPath = AppDomain.CurrentDomain.BaseDirectory;
			Settings.mModuleDE = true;
			Settings.mTrialParameter = null;
			Expert.mBlock = false;
			Expert.mInstalation = "";
			Licence.mMatch = null;
			Parameter.mList.Clear();
			Group.mList.Clear();
			Group.mAny.mEmployees.Clear();
			Employee.mList.Clear();
			Card.mList.Clear();
			Assert.True(SqlBase.Init());
			SqlBase.InitPhoto();
			return folder;
		}

		public static int Add(string table, string fields, params string[] values)
		{
			Row row = new Row(values.Length);
			row.Insert(table, fields.Split(','), values);
			return row.mId;
		}

		public static string Time(double hours)
		{
			return Helper.ToDateTimeFull(DateTime.Now.AddHours(hours));
		}

		/// <summary>
		/// Nowak Adam (card 123456) and Kowalska Ewa (card 654321) of Informatycy; reader 1 lets
		/// in, reader 2 lets out; Adam came in two hours ago, Ewa came and left.
		/// </summary>
		public static void Seed()
		{
			Add("Groups", "Name,Parent", "Informatycy", "0");
			Add("Employees", "Name,Surname,Number,[Group],Office,InfoMain,InfoAddon", "Adam", "Nowak", "12345", "1", "Programista", "Klucze 415", "Wydano klucz");
			Add("Employees", "Name,Surname,Number,[Group],Office,InfoMain,InfoAddon", "Ewa", "Kowalska", "12346", "1", "Księgowa", "", "");
			Add("Cards", "Number,VirtualNumber,Employee", "123456", "1", "1");
			Add("Cards", "Number,VirtualNumber,Employee", "654321", "2", "2");
			Add("ScannerItems", "Device,Reader,ModeKD,ModeOutside", "0", "1", "2", "1");
			Add("ScannerItems", "Device,Reader,ModeKD,ModeOutside", "0", "2", "3", "1");
			Event(-2, 1, 1, 0);
			Event(-3, 2, 1, 0);
			Event(-1, 2, 2, 0);
		}

		/// <summary>
		/// Puts a photo into the stand-in's photo catalog, as sqlite3 does in the README.
		/// </summary>
		public static void AddPhoto(int employee, byte[] photo)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Settings.mBaseSource, Settings.mBaseExpertPhoto + ".db")))
			{
				connection.Open();
				SqliteCommand command = new SqliteCommand("INSERT INTO Photos (Employee, Photo) VALUES (@employee, @photo)", connection);
				command.Parameters.AddWithValue("@employee", employee);
				command.Parameters.AddWithValue("@photo", photo);
				command.ExecuteNonQuery();
			}
		}

		public static void Event(double hours, int employee, int scanner, int state)
		{
			Add("AccessControlEvents", "DateTime,Employee,ScannerItem,State", Time(hours), employee.ToString(), scanner.ToString(), state.ToString());
		}

		/// <summary>
		/// Loads the parameters and checks the trial as the Init module does.
		/// </summary>
		public static void CheckTrial()
		{
			Parameter.mList.Clear();
			Settings.mTrialParameter = null;
			Settings.mModuleDE = true;
			Expert.mBlock = false;
			Expert.mInstalation = "";
			Licence.mMatch = null;
			Parameter.Select();
			Expert.CheckTrial();
		}

		/// <summary>
		/// The main window as Program.Main runs it, on this thread.
		/// </summary>
		public static FormMain Start()
		{
			// One process runs one main window; a test's earlier window is gone.
			typeof(Module).GetField("mShow", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			((List<ControlModule>)typeof(Template).GetField("mModules", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			ControlDoor.mPresenceState = 0;
			Module.mConnection = null;
			Module.mDoor = null;
			Client.mWorking = true;
			FormMain form = new FormMain();
			form.Show();
			return form;
		}

		/// <summary>
		/// Starts the program and waits for init to end on the Connection module.
		/// </summary>
		public static FormMain StartToConnection()
		{
			FormMain form = Start();
			Assert.True(Pump(() => Module.mConnection != null && Module.mConnection.mInit));
			return form;
		}

		/// <summary>
		/// The program on the seeded database, its Door module shown.
		/// </summary>
		public static FormMain StartDoor()
		{
			NewDatabase();
			Seed();
			FormMain form = StartToConnection();
			Module.Show("Door");
			return form;
		}

		public static void Stop(FormMain form)
		{
			form.SetCloseSilent();
			form.Close();
			Application.DoEvents();
		}

		public static bool Pump(Func<bool> until, int seconds = 20)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!until())
			{
				if (DateTime.Now > end)
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>
		/// Fills in and confirms Mono's file dialog.
		/// </summary>
		public static void ChooseFile(Form dialog, string file, string button)
		{
			dialog.Controls.OfType<ComboBox>().First(box => box.Text == "").Text = file;
			dialog.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
		}

		/// <summary>
		/// The text of what print() sends to the PDF printer, the printer's stand-in.
		/// </summary>
		public static string Printed(Action print)
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			Directory.CreateDirectory(folder);
			int count = Directory.GetFiles(folder, "*.pdf").Length;
			print();
			Assert.True(Pump(() => Directory.GetFiles(folder, "*.pdf").Length > count, 30));
			string pdf = new DirectoryInfo(folder).GetFiles("*.pdf").OrderBy(f => f.LastWriteTime).Last().FullName;
			Thread.Sleep(500);
			System.Diagnostics.Process text = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
			string output = text.StandardOutput.ReadToEnd();
			text.WaitForExit();
			return output;
		}

		public static ToolStripItem MenuItem(ContextMenuStrip menu, string text)
		{
			return menu.Items.Cast<ToolStripItem>().Single(item => item.Text == text);
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Answers the next modal window the program opens on this thread, the newest where one
		/// opens another; returns the title of the window answered.
		/// </summary>
		public static List<string> Answer(Action<Form> answer)
		{
			List<string> titles = new List<string>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (form == null)
					return;
				timer.Stop();
				titles.Add(form.Text);
				answer(form);
			};
			timer.Start();
			return titles;
		}
	}
}
