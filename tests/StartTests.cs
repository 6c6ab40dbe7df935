/*
 * Runs a full start from the settings file in the per-user application-data folder. Settings.Load
 * reads the database folder and a saved window position, init loads groups, employees and cards,
 * and closing the window writes the moved position and the folder back to the file.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace PelviRel.Tests
{
	public class StartTests
	{
		[Fact]
		public void Start_InitEndsOnTheConnectionModule_AndTheWindowComesBackWhereItWas()
		{
			string folder = Desk.NewDatabase();
			Desk.Seed();
			string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Teltalix", "DoorExpert", "DoorExpert.dat");
			Directory.CreateDirectory(Path.GetDirectoryName(settings));
			File.WriteAllText(settings, "Base {\n\tSource \"" + folder + "\"\n}\nData {\n\tIp \"127.0.0.1\"\n}\nForms {\n\tForm \"FormMain\" 30 40 900 400\n}\n");
			FormData.mList.Clear();
			// Cleared so that the folder asserted at the end can only have come from the file.
			Settings.mBaseSource = "";

			Settings.Load();
			FormMain form = Desk.StartToConnection();
			Assert.Equal("Informatycy", Group.Get(1).mName);
			Assert.Equal("Nowak Adam", Card.GetEmployee(123456).FullName);
			Assert.Same(Group.Get(1), Employee.Get(2).mGroup);
			Assert.Equal(new Point(30, 40), form.Location);

			form.Location = new Point(60, 70);
			Desk.Stop(form);
			FormData.mList.Clear();
			Settings.Load();
			Assert.Equal(60, FormData.mList[0].mLeft);
			Assert.Equal(70, FormData.mList[0].mTop);
			Assert.Equal(folder, Settings.mBaseSource);
		}
	}
}
