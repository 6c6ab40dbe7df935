/*
 * Prints the Door module's presence list through its templates and edits one. Each test waits
 * until the presence label shows the expected count before printing, because the list fills only
 * after the module is shown. Prints are checked as PDF text, and page counts through a preview
 * controller.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PelviRel.Tests
{
	public class TemplateTests
	{
		static ContextMenuStrip Menu()
		{
			return Desk.Find<ControlDataView>(Module.mDoor, "cDataViewPresence").ContextMenuStrip;
		}

		static FormMain StartWithPresence(string count)
		{
			FormMain main = Desk.StartDoor();
			// Waits up to 20 seconds; with the seeded events one employee is in.
			Assert.True(Desk.Pump(() => Desk.Find<Label>(Module.mDoor, "labelPresence").Text == count));
			return main;
		}

		[Fact]
		public void PresenceList_PrintsThroughTheDefaultTemplate_InPreviewAndOnThePrinter()
		{
			FormMain main = StartWithPresence("Obecnych: 1");

			PrintPreviewDialog preview = null;
			Desk.Answer(form =>
			{
				preview = (PrintPreviewDialog)form;
				form.Close();
			});
			Desk.MenuItem(Menu(), "Podgląd wydruku").PerformClick();
			// The preview's document is named after the active template, here the default one.
			Assert.Equal("Obecni - Podstawowy.dat", preview.Document.DocumentName);

			string printed = Desk.Printed(() => Desk.MenuItem(Menu(), "Drukuj").PerformClick());
			Desk.Stop(main);
			Assert.Contains("Obecni", printed);
			Assert.Contains("Pracownik", printed);
			Assert.Contains("Nowak Adam", printed);
			// The seeded employee who came in and then left is not present, so does not appear in
			// the print.
			Assert.DoesNotContain("Kowalska", printed);
		}

		[Fact]
		public void ATableThatDoesNotFit_GoesOnToTheNextPage()
		{
			Desk.NewDatabase();
			Desk.Seed();
			for (int i = 0; i < 60; i++)
				Desk.Event(-1, Desk.Add("Employees", "Name,Surname", "Osoba", "Numer " + i), 1, 0);
			FormMain main = Desk.StartToConnection();
			Module.Show("Door");
			Assert.True(Desk.Pump(() => Desk.Find<Label>(Module.mDoor, "labelPresence").Text == "Obecnych: 61"));

			Template template = new Template(Module.mDoor, Module.mDoor.GetTemplateActiveFullname());
			PrintDocument document = template.CreateDocument();
			PreviewPrintController pages = new PreviewPrintController();
			document.PrintController = pages;
			document.Print();
			Desk.Stop(main);
			// The preview controller keeps every rendered page, so a count of two shows the table
			// carried on to a second page, and mPrinted on every item shows nothing was dropped.
			Assert.Equal(2, pages.GetPreviewPageInfo().Length);
			Assert.True(template.mItems.All(item => item.mPrinted));
		}

		[Fact]
		public void Editor_AddsMovesResizesRemovesAndSaves_AndWhatIsSavedPrints()
		{
			FormMain main = StartWithPresence("Obecnych: 1");
			string image = Path.Combine(Desk.Folder(), "logo.png");
			using (Bitmap bitmap = new Bitmap(40, 20))
				bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
			// Another template's image of the same name is already in the templates folder.
			Directory.CreateDirectory(Settings.mDataPath + "Szablony");
			using (Bitmap bitmap = new Bitmap(10, 10))
				bitmap.Save(Settings.mDataPath + "Szablony" + Path.DirectorySeparatorChar + "logo.png", System.Drawing.Imaging.ImageFormat.Png);

			Desk.Answer(form =>
			{
				ToolStrip tools = form.Controls.OfType<ToolStrip>().Single();
				Control page = Desk.Find<PictureBox>(form, "pictureBoxPage");
				// The default template holds two items, a text and a table.
				Assert.Equal(2, page.Controls.Count);
				tools.Items.Cast<ToolStripItem>().Single(i => i.Text == "Dodaj tekst").PerformClick();
				ControlTemplateText text = (ControlTemplateText)page.Controls[0];
				tools.Items.Cast<ToolStripItem>().Single(i => i.Text == "Dodaj tekst").PerformClick();
				// New items go to index 0 of the page's controls, so this is the second added
				// text; it is removed below and is missing from the saved items.
				ControlTemplateItem removed = (ControlTemplateItem)page.Controls[0];
				tools.Items.Cast<ToolStripItem>().Single(i => i.Text == "Dodaj tabelę").PerformClick();
				// Mono's file dialog makes the folder's thumbnails on a thread that fails once the
				// dialog is gone; a user takes longer than that to choose.
				Desk.Answer(dialog =>
				{
					Desk.Pump(() => false, 2);
					Desk.ChooseFile(dialog, image, "Open");
				});
				tools.Items.Cast<ToolStripItem>().Single(i => i.Text == "Dodaj grafikę").PerformClick();
				Control picture = page.Controls[0];

				text.Controls.OfType<TextBox>().Single().Text = "Podpis: #grupa";
				text.Location = new Point(300, 600);
				picture.Size = new Size(120, 70);
				removed.ContextMenuStrip.Show(removed, Point.Empty);
				removed.ContextMenuStrip.Items[0].PerformClick();
				tools.Items.Cast<ToolStripItem>().Single(i => i.Text == "Zapisz").PerformClick();
				form.Close();
			});
			Desk.MenuItem(Menu(), "Edytuj szablon").PerformClick();

			Template saved = new Template(Module.mDoor, "Obecni - Podstawowy.dat");
			Assert.Equal("Text Table Text Table Image", string.Join(" ", saved.mItems.Select(item => item.mType)));
			Assert.Equal(new Point(300, 600), saved.mItems[2].Location);
			Assert.Equal(new Size(120, 70), saved.mItems[4].Size);
			// A width of 40 shows that the chosen 40x20 image was kept, not the 10x10 file of the
			// same name already in the templates folder.
			Assert.Equal(40, ((ControlTemplateImage)saved.mItems[4]).mImage.Width);

			string printed = Desk.Printed(() => Desk.MenuItem(Menu(), "Drukuj").PerformClick());
			Desk.Stop(main);
			Assert.Contains("Podpis:", printed);
			Assert.DoesNotContain("#grupa", printed);
			// Both tables, the default one and the added one, list the single present employee, so
			// the name appears on two lines.
			Assert.Equal(2, printed.Split('\n').Count(line => line == "Nowak Adam"));
		}
	}
}
