using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PelviRel
{
	/// <summary>
	/// One line of a .dat file: a name and its values, e.g. Form "FormMain" 10 20 800 600.
	/// </summary>
	public class DataStreamItem
	{
		public string mName = "";
		public List<string> mValues = new List<string>();

		public DataStreamItem(string name)
		{
			mName = name;
		}

		/// <summary>
		/// Leaves value unchanged when the item has no value.
		/// </summary>
		public void Get(ref string value)
		{
			if (mValues.Count > 0)
				value = mValues[0];
		}

		public int GetInt(int index)
		{
			return index < mValues.Count ? Helper.ParseInt(mValues[index], 0) : 0;
		}

		public string GetString(int index)
		{
			return index < mValues.Count ? mValues[index] : "";
		}
	}

	/// <summary>
	/// A named block of items: Name { ... }.
	/// </summary>
	public class DataStreamGroup : DataStreamItem
	{
		public List<DataStreamItem> mItems = new List<DataStreamItem>();

		public DataStreamGroup(string name) : base(name)
		{
		}
	}

	/// <summary>
	/// Reads and writes the plain-text .dat format of the settings file and the print templates.
	/// Each item is a line of a name and its values; a group is a line "Name {", its items and a
	/// line "}". A value is a number or a string in double quotes, where "" stands for one quote;
	/// a quoted string may hold spaces, '|', backslashes and line breaks as they are.
	/// </summary>
	public class DataStream
	{
		public DataStreamGroup mRoot = new DataStreamGroup("");

		private Stack<DataStreamGroup> mGroups = new Stack<DataStreamGroup>();
		private DataStreamItem mItem = null;

		public DataStream()
		{
			mGroups.Push(mRoot);
		}

		/// <summary>
		/// A missing or unreadable file reads as empty.
		/// </summary>
		public DataStream(string path) : this()
		{
			string text;
			try
			{
				text = File.ReadAllText(path, Encoding.UTF8);
			}
			catch
			{
				return;
			}

			List<string> line = new List<string>();
			int i = 0;
			while (i <= text.Length)
			{
				char c = i < text.Length ? text[i] : '\n';
				if (c == '\n')
				{
					AddLine(line);
					line.Clear();
					i++;
				}
				else if (char.IsWhiteSpace(c))
					i++;
				else if (c == '"')
				{
					StringBuilder value = new StringBuilder();
					for (i++; i < text.Length; i++)
					{
						if (text[i] == '"')
						{
							if (i + 1 < text.Length && text[i + 1] == '"')
								i++;
							else
								break;
						}
						value.Append(text[i]);
					}
					i++;
					// A leading quote marks the token as a string, so "{" and "}" stay values.
					line.Add("\"" + value.ToString().Replace("\r\n", "\n"));
				}
				else
				{
					int start = i;
					while (i < text.Length && !char.IsWhiteSpace(text[i]))
						i++;
					line.Add(text.Substring(start, i - start));
				}
			}
		}

		private void AddLine(List<string> line)
		{
			if (line.Count == 0)
				return;
			if (line.Count == 1 && line[0] == "}")
				EndGroup();
			else if (line.Count == 2 && line[1] == "{")
				AddGroup(line[0]);
			else
			{
				AddData(line[0].TrimStart('"'));
				for (int i = 1; i < line.Count; i++)
					AddValue(line[i].StartsWith("\"") ? line[i].Substring(1) : line[i]);
			}
		}

		public void AddGroup(string name)
		{
			DataStreamGroup group = new DataStreamGroup(name);
			mGroups.Peek().mItems.Add(group);
			mGroups.Push(group);
		}

		public void EndGroup()
		{
			if (mGroups.Count > 1)
				mGroups.Pop();
		}

		public void AddData(string name, params object[] values)
		{
			mItem = new DataStreamItem(name);
			mGroups.Peek().mItems.Add(mItem);
			foreach (object value in values)
				mItem.mValues.Add(value.ToString());
		}

		public void AddValue(string value)
		{
			mItem.mValues.Add(value);
		}

		public void AddValue(int value)
		{
			mItem.mValues.Add(value.ToString());
		}

		/// <summary>
		/// name is the file's name as the user knows it, shown when the file can't be written.
		/// </summary>
		public void Save(string path, string name)
		{
			StringBuilder text = new StringBuilder();
			Write(text, mRoot, "");
			try
			{
				File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
			}
			catch
			{
				MessageBox.Show("Nie można zapisać pliku " + name + "!", Settings.mTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private static void Write(StringBuilder text, DataStreamGroup group, string indent)
		{
			foreach (DataStreamItem item in group.mItems)
			{
				text.Append(indent + item.mName);
				if (item is DataStreamGroup)
				{
					text.Append(" {\n");
					Write(text, (DataStreamGroup)item, indent + "\t");
					text.Append(indent + "}\n");
					continue;
				}
				foreach (string value in item.mValues)
				{
					int number;
					text.Append(int.TryParse(value, out number) && number.ToString() == value ? " " + value : " \"" + value.Replace("\"", "\"\"") + "\"");
				}
				text.Append("\n");
			}
		}
	}
}
