/*
 * Checks DataStream's round trip: values written into a nested group are saved to a temporary file
 * and read back through the parsed tree's fields. It also parses a file written by hand with CRLF
 * and LF line ends, spaces, tabs and unquoted values, and shows that a file that does not exist
 * reads as an empty root.
 */
using System.IO;
using Xunit;

namespace PelviRel.Tests
{
	public class DataStreamTests
	{
		[Fact]
		public void ValuesComeBackAsWritten_AndAMissingFileReadsAsEmpty()
		{
			string path = Path.Combine(Desk.Folder(), "test.dat");
			// Holds a backslash, quotes, a bar, braces and a line break, so the equality below
			// shows that each one comes back unchanged after Save and the read.
			string text = "C:\\Dane\\\"Szablony\" | {\n}";
			DataStream stream = new DataStream();
			stream.AddGroup("Base");
			stream.AddData("Source", text, 12, -3);
			stream.AddData("Form");
			stream.AddValue("Form Main");
			stream.AddValue(007);
			stream.EndGroup();
			stream.AddData("Empty", "");
			stream.Save(path, "test.dat");

			DataStream read = new DataStream(path);
			Assert.Equal(2, read.mRoot.mItems.Count);
			DataStreamGroup group = (DataStreamGroup)read.mRoot.mItems[0];
			Assert.Equal("Base", group.mName);
			Assert.Equal(new[] { text, "12", "-3" }, group.mItems[0].mValues);
			Assert.Equal("Form Main", group.mItems[1].GetString(0));
			Assert.Equal(7, group.mItems[1].GetInt(1));
			string value = "unchanged";
			read.mRoot.mItems[1].Get(ref value);
			Assert.Equal("", value);

			Assert.Empty(new DataStream(path + ".missing").mRoot.mItems);
		}

		[Fact]
		public void AFileWrittenByHand_Reads()
		{
			string path = Path.Combine(Desk.Folder(), "DoorExpert.dat");
			File.WriteAllText(path, "Base {\r\n  Source \"/srv/baza\"\r\n}\r\nData {\n\tIp 127.0.0.1\n}\n");
			DataStream read = new DataStream(path);
			DataStreamGroup data = (DataStreamGroup)read.mRoot.mItems[1];
			Assert.Equal("/srv/baza", ((DataStreamGroup)read.mRoot.mItems[0]).mItems[0].GetString(0));
			Assert.Equal("127.0.0.1", data.mItems[0].GetString(0));
		}
	}
}
