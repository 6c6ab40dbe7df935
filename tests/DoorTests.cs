/*
 * Tests for the door module, driven through the Desk helpers: the client connects to the IP saved
 * in settings and turns text received over TCP into swipe events. Events list newest first with
 * the card holder's details and photo. The tests also cover notes written to the database, the
 * presence count and export to an XML spreadsheet. Each test starts the program through Desk and
 * stops it with Desk.Stop.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PelviRel.Tests
{
	public class DoorTests
	{
		/// <summary>
		/// Returns the door module's event grid, looked up by control name.
		/// </summary>
		static ControlDataView Events()
		{
			return Desk.Find<ControlDataView>(Module.mDoor, "cDataView");
		}

		/// <summary>
		/// Reads the second cell of the first row; because rows list newest first, this is the name
		/// for the latest swipe.
		/// </summary>
		static string Top()
		{
			return Events().mRows[0].mCells[1].mText;
		}

		[Fact]
		public void Client_UsesTheIpSaved_ShowsDoorOnConnect_PassesSwipes_AndReconnects()
		{
			Desk.NewDatabase();
			Desk.Seed();
			TcpListener server = new TcpListener(IPAddress.Parse("127.0.0.2"), 13579);
			server.Start();
			FormMain main = Desk.StartToConnection();
			try
			{
				// Before any IP is saved, no connection reaches the listener within the limit of 2
				// passed to Pump.
				Assert.False(Desk.Pump(() => server.Pending(), 2));
				Desk.Find<TextBox>(Module.mConnection, "textBoxIp").Text = "127.0.0.2";
				// Saving stores the IP in Settings.mIp and in DoorExpert.dat; only after this does
				// the client connect.
				Desk.Find<Button>(Module.mConnection, "buttonSave").PerformClick();
				Assert.Equal("127.0.0.2", Settings.mIp);
				Assert.Contains("Ip \"127.0.0.2\"", File.ReadAllText(Settings.mDataPath + "DoorExpert.dat"));

				Assert.True(Desk.Pump(() => server.Pending()));
				TcpClient door = server.AcceptTcpClient();
				Assert.True(Desk.Pump(() => Module.mDoor.Visible));
				// A swipe is sent as "timestamp|card number"; in the seeded data card 123456
				// belongs to Nowak Adam.
				byte[] swipe = Encoding.ASCII.GetBytes("2026-12-14 08:00:00|123456");
				door.GetStream().Write(swipe, 0, swipe.Length);
				Assert.True(Desk.Pump(() => Events().mRows.Count == 1));
				Assert.Equal("Nowak Adam", Top());

				// The door server stops, and starts again.
				door.Close();
				// Losing the server must bring back the connection module and hide the door; a new
				// listener on the same address must then be reconnected to without user action.
				server.Stop();
				Assert.True(Desk.Pump(() => Module.mConnection.Visible));
				Assert.False(Desk.Pump(() => Module.mDoor.Visible, 1));
				server = new TcpListener(IPAddress.Parse("127.0.0.2"), 13579);
				server.Start();
				Assert.True(Desk.Pump(() => server.Pending()));
				server.AcceptTcpClient();
				Assert.True(Desk.Pump(() => Module.mDoor.Visible));
			}
			finally
			{
				// Runs even when an assertion fails, so the program and whichever listener is
				// current are always stopped.
				Desk.Stop(main);
				server.Stop();
			}
			// Closing the program ends the client's thread without aborting it.
			Assert.True(Desk.Pump(() => !Client.mThread.IsAlive));
			// Stopped rather than Aborted shows the thread left its loop by itself.
			Assert.Equal(System.Threading.ThreadState.Stopped, Client.mThread.ThreadState);
		}

		[Fact]
		public void Swipes_ListTheNewestFirst_AndShowWhoSwiped()
		{
			FormMain main = Desk.StartDoor();
			// An 18×24 PNG is stored for employee 1, so a width of 18 proves that photo is shown.
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(18, 24))
			using (MemoryStream png = new MemoryStream())
			{
				bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
				Desk.AddPhoto(1, png.ToArray());
			}
			Panel details = Desk.Find<Panel>(Module.mDoor, "panelData");
			PictureBox photo = Desk.Find<PictureBox>(Module.mDoor, "pictureBox");

			// This card's holder has no photo, so the picture box stays empty.
			Module.mDoor.Event("2026-12-14 08:00:00|654321");
			Assert.Null(photo.Image);
			Module.mDoor.Event("2026-12-14 08:01:00|123456");
			Assert.Equal("2026-12-14 08:01:00", Events().mRows[0].mCells[0].mText);
			Assert.Equal("Nowak Adam", Top());
			Assert.True(details.Visible);
			Assert.Equal(18, photo.Image.Width);
			Assert.Equal("Adam", Desk.Find<Label>(Module.mDoor, "labelName").Text);
			Assert.Equal("Nowak", Desk.Find<Label>(Module.mDoor, "labelSurname").Text);
			Assert.Equal("Programista", Desk.Find<Label>(Module.mDoor, "labelOffice").Text);
			Assert.Equal("12345", Desk.Find<Label>(Module.mDoor, "labelNumber").Text);
			Assert.Equal("Informatycy", Desk.Find<Label>(Module.mDoor, "labelGroup").Text);
			Assert.Equal("Klucze 415", Desk.Find<Label>(Module.mDoor, "labelInfoMain").Text);
			Assert.Equal("Wydano klucz", Desk.Find<Label>(Module.mDoor, "labelInfoAddon").Text);

			// An unknown card is named "Niezdefiniowany" and hides the details panel.
			Module.mDoor.Event("2026-12-14 08:02:00|999");
			Assert.Equal("Niezdefiniowany", Top());
			Assert.False(details.Visible);
			// Text without the separator adds no row, so the count stays 3.
			Module.mDoor.Event("bez separatora");
			Assert.Equal(3, Events().mRows.Count);

			// Clearing the selection first makes selecting the oldest row, card 654321, refresh
			// the details to Ewa.
			Events().DeselectItems();
			Events().Select(Events().mRows[2]);
			Assert.Equal("Ewa", Desk.Find<Label>(Module.mDoor, "labelName").Text);
			Desk.Stop(main);
		}

		[Fact]
		public void Notes_AreWrittenToTheDatabaseAndTheLabel()
		{
			FormMain main = Desk.StartDoor();
			Module.mDoor.Event("2026-12-14 08:00:00|654321");
			// The dialog handler is set before the click that opens it; the note must start empty.
			Desk.Answer(form =>
			{
				Assert.Equal("", ((FormInfoAddon)form).textBox.Text);
				((FormInfoAddon)form).textBox.Text = "Oddała klucz 12";
				form.DialogResult = DialogResult.OK;
			});
			Desk.Find<Button>(Module.mDoor, "buttonInfoAddon").PerformClick();
			Assert.Equal("Oddała klucz 12", Desk.Find<Label>(Module.mDoor, "labelInfoAddon").Text);
			Desk.Stop(main);

			// Reloading employees after stopping checks that the note reached the database, not
			// only the label.
			Employee.Select();
			Assert.Equal("Oddała klucz 12", Employee.Get(2).mInfoAddon);
		}

		[Fact]
		public void Presence_ListsWhoseLatestEventIsAnEntry()
		{
			FormMain main = Desk.StartDoor();
			Label count = Desk.Find<Label>(Module.mDoor, "labelPresence");
			// With the seeded events only Nowak Adam's latest event is an entry, giving a count of
			// 1.
			Assert.True(Desk.Pump(() => count.Text == "Obecnych: 1"));
			ControlDataView presence = Desk.Find<ControlDataView>(Module.mDoor, "cDataViewPresence");
			Assert.Equal("Nowak Adam", presence.mRows.Single().mCells[0].mText);
			Desk.Stop(main);
		}

		[Fact]
		public void Export_WritesTheEventsAsAnXmlSpreadsheet()
		{
			Desk.NewDatabase();
			Desk.Seed();
			// Desk.Add returns the new employee's id, used as the card's Employee; the surname
			// contains "&".
			Desk.Add("Cards", "Number,VirtualNumber,Employee", "777777", "3", Desk.Add("Employees", "Name,Surname", "Ochrona", "Serwis & Sprzątanie").ToString());
			FormMain main = Desk.StartToConnection();
			Module.Show("Door");
			Module.mDoor.Event("2026-12-14 08:00:00|123456");
			Module.mDoor.Event("2026-12-14 08:01:00|999");
			Module.mDoor.Event("2026-12-14 08:02:00|777777");
			// Export is reached through the presence grid's context menu.
			ToolStripMenuItem item = Module.mDoor.Controls.Find("cDataViewPresence", true)[0].ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Name == "menuItemExport");

			string file = Path.Combine(Desk.Folder(), "zdarzenia.xls");
			Desk.Answer(form => Desk.ChooseFile(form, file, "Save"));
			item.PerformClick();
			Desk.Stop(main);

			// The file is read as UTF-16; "999" at 08:01 appearing before Nowak Adam at 08:00
			// shows newest-first order.
			string xml = File.ReadAllText(file, Encoding.Unicode);
			Assert.Contains("<Data ss:Type=\"String\">Nowak Adam</Data>", xml);
			Assert.True(xml.IndexOf("Niezdefiniowany") < xml.IndexOf("Nowak Adam"));
			System.Xml.XmlDocument spreadsheet = new System.Xml.XmlDocument();
			// Loading as XML proves "&" was escaped; the text shows surname before name.
			spreadsheet.LoadXml(xml);
			Assert.Contains("Serwis & Sprzątanie Ochrona", spreadsheet.InnerText);
		}
	}
}
