/*
 * Static helpers shared across the program, in several groups: string and number formatting
 * between UI, database and wire formats; hex and checksum encoding of numbers; symmetric
 * encryption of stored values and hashing of passwords; and a few Windows Forms utilities for the
 * cursor, text measuring and screenshots. Methods are independent and keep no state between calls.
 * The exceptions are the shared MD5 instance used by ConvertPassword and the cached Graphics used
 * by MeasureText. Code and Decode must use identical key strings and settings, or stored values
 * will not round-trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Principal;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.IO;

namespace PelviRel
{
	public class Helper
	{
		/// <summary>
		/// One hasher shared by every ConvertPassword call rather than created per call.
		/// </summary>
		public static MD5 mCrypt = MD5.Create();

		public static string GetVersion()
		{
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			// Only three parts are returned; the revision number of the assembly version is
			// dropped.
			return version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString();
		}

		/// <summary>
		/// Collects the hardware addresses of all adapters except tunnels, skipping adapters that
		/// report an empty address; each entry is the hex digits of the address with no separators.
		/// </summary>
		public static List<string> GetNetworkAddress()
		{
			List<string> addresses = new List<string>();
			NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
			foreach (NetworkInterface netInterface in adapters)
			{
				if (netInterface.NetworkInterfaceType == NetworkInterfaceType.Tunnel) continue;
				PhysicalAddress address = netInterface.GetPhysicalAddress();
				if(address.GetAddressBytes().Length != 0) addresses.Add(address.ToString());
			}

			return addresses;
		}

		/// <summary>
		/// Joins at most the first three addresses from GetNetworkAddress with ':', in the order
		/// the system lists adapters; with no adapters the result is empty.
		/// </summary>
		public static string GetNetworks()
		{
			string network = "";
			List<string> networks = GetNetworkAddress();
			for (int i = 0; i < networks.Count; i++)
				if (i < 3)
					network += networks[i] + ":";
			return network.TrimEnd(':');
		}

		public static void SetUpdated(ref long data)
		{
			// Stores local-time ticks, so the value depends on the machine's time zone.
			data = DateTime.Now.Ticks;
		}

		public static bool ToBool(string text)
		{
			// Only the exact string "1" is true; "0", "true", empty and anything else are false.
			return text == "1" ? true : false;
		}

		public static string ToBool(bool value)
		{
			return value == true ? "1" : "0";
		}

		public static string ToId(SqlBase obj)
		{
			return obj != null ? obj.mId.ToString() : "";
		}

		public static string ToDateTime(DateTime dt)
		{
			return dt.ToString("yyyy-MM-dd HH:mm");
		}

		public static string ToDateTimeSQL(DateTime dt)
		{
			return dt.ToString("yyyyMMdd HH:mm:ss");
		}

		/// <summary>
		/// Year 1900 acts as the "no value" marker, so such dates format to an empty string.
		/// </summary>
		public static string ToDateTimeCheck(DateTime dt)
		{
			return (dt.Year != 1900) ? dt.ToString("yyyy-MM-dd HH:mm") : "";
		}

		public static string ToDate(DateTime dt)
		{
			return dt.ToString("yyyy-MM-dd");
		}

		public static string ToTime(DateTime dt)
		{
			return dt.ToString("HH:mm");
		}

		public static string ToTimeSmartly(DateTime dt)
		{
			// The hour is not zero-padded but minutes are, so 9 hours 5 minutes gives "9:05" while
			// ToTime gives "09:05".
			return dt.Hour.ToString() + ":" + (dt.Minute < 10 ? "0" : "") + dt.Minute.ToString();
		}

		public static string ToTimeSmartlyCheck(DateTime dt)
		{
			return dt.Year != 1900 ? dt.Hour.ToString() + ":" + (dt.Minute < 10 ? "0" : "") + dt.Minute.ToString() : "";
		}

		/// <summary>
		/// Treats the input as a total count and splits it into whole groups of 60 and a padded
		/// remainder: 125 gives "2:05".
		/// </summary>
		public static string ToTime(int time)
		{
			int m = time / 60;
			int s = time % 60;
			return m + ":" + (s < 10 ? "0" + s : s.ToString());
		}

		public static string ToDateTimeFull(DateTime dt)
		{
			return dt.ToString("yyyy-MM-dd HH:mm:ss");
		}

		public static TimeSpan ToTimeSpan(string time)
		{
			// Expects "H:mm" with exactly two minute digits after one separator: "7:05" takes "7"
			// as hours and "05" as minutes. An empty string gives a zero span, and other shapes
			// make int.Parse throw.
			return (time != "") ? new TimeSpan(int.Parse(time.Substring(0, time.Length - 3)), int.Parse(time.Substring(time.Length - 2)), 0) : new TimeSpan(0);
		}

		public static string ToTimeSpan(TimeSpan time)
		{
			// Days are folded into hours, so 1 day 2 hours 5 minutes gives "26:05"; a zero span
			// gives an empty string, not "0:00".
			return time.TotalMinutes == 0 ? "" : (time.Days * 24 + time.Hours).ToString() + ":" + (time.Minutes < 10 ? "0" : "") + time.Minutes.ToString();
		}

		public static string ToTimeSpanFull(TimeSpan time)
		{
			return time.TotalMinutes == 0 ? "" : (time.Days * 24 + time.Hours).ToString() + ":" + (time.Minutes < 10 ? "0" : "") + time.Minutes.ToString() + ":" + (time.Seconds < 10 ? "0" : "") + time.Seconds.ToString();
		}

		public static int ToInt(string text)
		{
			// Throws on text that is not an integer; ParseInt is the variant that falls back to a
			// default.
			return int.Parse(text);
		}

		public static string ToInt(int value)
		{
			// Zero is shown as an empty string so blank fields stay blank.
			return value == 0 ? "" : value.ToString();
		}

		public static string ToFloat(float value)
		{
			return value == 0 ? "" : value.ToString();
		}

		public static int ParseInt(string value, int def)
		{
			int num = def;
			if(!int.TryParse(value, out num))
				return def;
			return num;
		}

		/// <summary>
		/// Returns 0 when the text is not valid hex, because TryParse leaves its output at 0 on
		/// failure.
		/// </summary>
		public static long ParseLongHex(string number)
		{
			Int64 number64 = 0;
			Int64.TryParse(number, System.Globalization.NumberStyles.HexNumber, null, out number64);
			return number64;
		}

		/// <summary>
		/// Reads a 14-digit yyyyMMddHHmmss string by slicing fixed positions and rebuilding it with
		/// separators before parsing; characters past the fourteenth are ignored. Shorter input
		/// returns false, with dateTime left unchanged.
		/// </summary>
		public static bool ParseDateTime(string value, ref DateTime dateTime)
		{
			if (value.Length < 14) return false;
			return DateTime.TryParse(value.Substring(0, 4) + "-" + value.Substring(4, 2) + "-" + value.Substring(6, 2) + " " + 
				value.Substring(8, 2) + ":" + value.Substring(10, 2) + ":" + value.Substring(12, 2), out dateTime);
		}

		/// <summary>
		/// Reads a 12-digit yyMMddHHmmss string and prefixes the year with "20". Shorter input, or
		/// input that fails to parse, returns the zero-tick DateTime.
		/// </summary>
		public static DateTime ParseDateTime(string value)
		{
			DateTime dateTime = new DateTime(0);
			if (value.Length < 12) return dateTime;
			DateTime.TryParse("20" + value.Substring(0, 2) + "-" + value.Substring(2, 2) + "-" + value.Substring(4, 2) + " " +
				value.Substring(6, 2) + ":" + value.Substring(8, 2) + ":" + value.Substring(10, 2), out dateTime);
			return dateTime;
		}

		/// <summary>
		/// Builds an array of the given length filled with '0' and then overwrites it from the
		/// start with the text. A shorter text is thus right-padded with zeros, while text longer
		/// than length throws an index exception.
		/// </summary>
		public static char[] SetCharTable(string text, int length)
		{
			char[] chars = new char[length];
			for (int i = 0; i < length; i++)
				chars[i] = '0';
			for (int i = 0; i < text.Length; i++)
				chars[i] = text[i];
			return chars;
		}
        
		public static Int64 ConvertHexToNumber(string number)
		{
			try
			{
				return Int64.Parse(number, System.Globalization.NumberStyles.HexNumber);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Accepts only uppercase hex digits; lowercase letters and any other character map to 0.
		/// </summary>
		public static int ConvertHexToSmallNumber(char number)
		{
			switch (number)
			{
				case '0': return 0;
				case '1': return 1;
				case '2': return 2;
				case '3': return 3;
				case '4': return 4;
				case '5': return 5;
				case '6': return 6;
				case '7': return 7;
				case '8': return 8;
				case '9': return 9;
				case 'A': return 10;
				case 'B': return 11;
				case 'C': return 12;
				case 'D': return 13;
				case 'E': return 14;
				case 'F': return 15;
			}
			return 0;
		}

		/// <summary>
		/// Extends the hex mapping through "K" (20); any other string, including lowercase, maps to
		/// 0.
		/// </summary>
		public static int ConvertStringToNumber(string data)
		{
			switch (data)
			{
				case "0": return 0;
				case "1": return 1;
				case "2": return 2;
				case "3": return 3;
				case "4": return 4;
				case "5": return 5;
				case "6": return 6;
				case "7": return 7;
				case "8": return 8;
				case "9": return 9;
				case "A": return 10;
				case "B": return 11;
				case "C": return 12;
				case "D": return 13;
				case "E": return 14;
				case "F": return 15;
				case "G": return 16;
				case "H": return 17;
				case "I": return 18;
				case "J": return 19;
				case "K": return 20;
			}
			return 0;
		}

		public static string ConvertNumberToHex(Int64 number)
		{
			// Always at least ten uppercase hex digits, zero-padded on the left.
			return number.ToString("X10");
		}

		/// <summary>
		/// Values outside 0 to 15 map to '0'.
		/// </summary>
		public static char ConvertSmallNumberToHex(int number)
		{
			switch (number)
			{
				case 0: return '0';
				case 1: return '1';
				case 2: return '2';
				case 3: return '3';
				case 4: return '4';
				case 5: return '5';
				case 6: return '6';
				case 7: return '7';
				case 8: return '8';
				case 9: return '9';
				case 10: return 'A';
				case 11: return 'B';
				case 12: return 'C';
				case 13: return 'D';
				case 14: return 'E';
				case 15: return 'F';
			}
			return '0';
		}

		/// <summary>
		/// Appends a one-byte XOR checksum of the ten-digit hex form. For 0x1234, "0000001234"
		/// splits into the bytes 00, 00, 00, 12 and 34, their XOR is 0x26, and the result is
		/// "000000123426".
		/// </summary>
		public static string CreateCrcNumber(Int64 number)
		{
			string data = number.ToString("X10");
			Int32 crc = 0;
			for (int i = 0; i < data.Length; i += 2)
				crc ^= int.Parse(data.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
			data += crc.ToString("X2");
			return data;
		}

		/// <summary>
		/// Turns the first 14 digits into "yyyy-MM-dd HH:mm:ss". Separators are inserted from the
		/// rightmost position leftward so that each insert index still points into the original
		/// digits.
		/// </summary>
		public static string GetDateTime(string data)
		{
			if (data.Length < 14) return "";
			StringBuilder text = new StringBuilder(20);
			text.Insert(0, data.Substring(0, 14));
			text.Insert(12, ':');
			text.Insert(10, ':');
			text.Insert(8, ' ');
			text.Insert(6, '-');
			text.Insert(4, '-');
			return text.ToString();
		}

		public static Int64 GetNumber34Bits(Int64 number)
		{
			// Keeps only the low 34 bits.
			return number & 0x3FFFFFFFF;
		}

		public static Int64 GetNumber26Bits(Int64 number)
		{
			return number & 0x3FFFFFF;
		}

		/// <summary>
		/// Counts the bits needed for a value by growing s through 1, 3, 7, 15 and so on
		/// (2^(n+1)−1) until it reaches the number. For 5, s runs 1, 3, 7, giving n = 2 and a
		/// result of 3. Zero and one both return 1.
		/// </summary>
		public static int GetBits(Int64 number)
		{
			int n = 0;
			Int64 s = (Int64)Math.Pow(2, n);
			while (s < number)
			{
				n++;
				s += (Int64)Math.Pow(2, n);
			}
			return n + 1;
		}

		public static bool IsToday(DateTime date)
		{
			return (date.Year == DateTime.Now.Year && date.Month == DateTime.Now.Month && date.Day == DateTime.Now.Day) ? true : false;
		}

		/// <summary>
		/// Encrypts UTF-8 text with Rijndael in CBC mode. The 32-byte key comes from
		/// PasswordDeriveBytes over the fixed password and salt strings using SHA1 with 3
		/// iterations, and the ASCII bytes of key3 serve as the 16-byte IV. The result is returned
		/// as Base64. Any exception leaves the input returned unchanged.
		/// </summary>
		public static string Code(string text)
		{
			string key1 = "PASSWORD_PLACEHOLDER";
			string key2 = "SALT_PLACEHOLDER";
			string key3 = "IV_PLACEHOLDER16";

			try
			{
				byte[] initialVectorBytes = Encoding.ASCII.GetBytes(key3);
				byte[] saltValueBytes = Encoding.ASCII.GetBytes(key2);
				byte[] plainTextBytes = Encoding.UTF8.GetBytes(text);
				PasswordDeriveBytes password =  new PasswordDeriveBytes(key1, saltValueBytes, "SHA1", 3);
				byte[] keyBytes = password.GetBytes(32);
				RijndaelManaged symmetricKey = new RijndaelManaged();
				symmetricKey.Mode = CipherMode.CBC;
				ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initialVectorBytes);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream =  new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
				cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
				cryptoStream.FlushFinalBlock();
				byte[] cipherTextBytes = memoryStream.ToArray();
				memoryStream.Close();
				cryptoStream.Close();
				text = Convert.ToBase64String(cipherTextBytes);
			}
			catch
			{
			}

			return text;
		}

		/// <summary>
		/// Reverses Code with the same derivation, key and IV. Input that is not Base64, or that
		/// fails to decrypt, is returned unchanged, so callers cannot tell failure from plaintext
		/// by the return value alone.
		/// </summary>
		public static string Decode(string text)
		{
			string key1 = "PASSWORD_PLACEHOLDER";
			string key2 = "SALT_PLACEHOLDER";
			string key3 = "IV_PLACEHOLDER16";

			try
			{
				byte[] initialVectorBytes = Encoding.ASCII.GetBytes(key3);
				byte[] saltValueBytes = Encoding.ASCII.GetBytes(key2);
				byte[] cipherTextBytes = Convert.FromBase64String(text);

				PasswordDeriveBytes password = new PasswordDeriveBytes(key1, saltValueBytes, "SHA1", 3);
				byte[] keyBytes = password.GetBytes(32);

				RijndaelManaged symmetricKey = new RijndaelManaged();
				symmetricKey.Mode = CipherMode.CBC;
				ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initialVectorBytes);
				MemoryStream memoryStream = new MemoryStream(cipherTextBytes);
				CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
				// The ciphertext length is an upper bound for the plaintext, since padding only
				// adds bytes.
				byte[] plainTextBytes = new byte[cipherTextBytes.Length];
				int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
				memoryStream.Close();
				cryptoStream.Close();
				text = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
			}
			catch
			{
			}

			return text;
		}

		/// <summary>
		/// Produces the MD5 of the password's bytes in the system default encoding as 32 lowercase
		/// hex characters.
		/// </summary>
		public static string ConvertPassword(string password)
		{
			byte[] data = mCrypt.ComputeHash(System.Text.Encoding.Default.GetBytes(password));

			password = "";
			for (int i = 0; i < data.Length; i++)
				password += data[i].ToString("x2");

			return password;
		}

		/// <summary>
		/// The accepted password changes every hour, because the month, day and hour, two digits
		/// each, are appended to the stored part.
		/// </summary>
		public static bool CheckPassword(string password)
		{
			// The fixed part comes from the settings file; with none set, no password passes.
			return Settings.mServicePassword != "" && password == Settings.mServicePassword + DateTime.Now.ToString("MMddHH") ? true : false;
		}

		/// <summary>
		/// Fills eleven years, from five before to five after the current one, and preselects the
		/// current year.
		/// </summary>
		public static void FillYears(ComboBox comboBox)
		{
			int year = DateTime.Now.Year;
			for (int i = year - 5; i <= year + 5; i++)
				comboBox.Items.Add(i);
			comboBox.Text = year.ToString();
		}

		/// <summary>
		/// Moves this application's settings folder from the roaming application-data location to
		/// the local one. The source is deleted only after the whole copy succeeds, and any
		/// exception silently ends the move.
		/// </summary>
		public static void CopySettings()
		{
			string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Teltalix\\" + Settings.mName + "\\";
			string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Teltalix\\" + Settings.mName + "\\";

			if (!Directory.Exists(appData)) return;
			try
			{
				CopySettings(new DirectoryInfo(appData), new DirectoryInfo(local));
				Directory.Delete(appData, true);
			}
			catch{}
		}

		/// <summary>
		/// Recursively copies every file and subfolder, overwriting files that already exist in the
		/// target.
		/// </summary>
		public static void CopySettings(DirectoryInfo source, DirectoryInfo target)
		{
			Directory.CreateDirectory(target.FullName);
			foreach (FileInfo fi in source.GetFiles())
				fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
			foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
				CopySettings(diSourceSubDir, target.CreateSubdirectory(diSourceSubDir.Name));
		}

		public static bool IsAdministrator()
		{
			var identity = WindowsIdentity.GetCurrent();
			var principal = new WindowsPrincipal(identity);
			return principal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		public static void SetWaitCursor(bool state)
		{
			// DoEvents lets pending messages run so the wait cursor takes effect before the caller
			// starts blocking work.
			Application.UseWaitCursor = state;
			Application.DoEvents();
			//force the cursor to change
			Cursor.Position = Cursor.Position;
		}
		/// <summary>
		/// Created on the first MeasureText call from the main form and reused afterwards, so the
		/// main form must exist by then.
		/// </summary>
		public static Graphics mGraphics = null;

		public static SizeF MeasureText(string text, Font font)
		{
			if (mGraphics == null) mGraphics = FormMain.mInstance.CreateGraphics();
			return mGraphics.MeasureString(text, font);
		}

		/// <summary>
		/// Captures only the primary screen and offers to save it. The image is always written as
		/// JPEG whatever filter the user picks, and it is disposed even if the dialog is cancelled.
		/// </summary>
		public static void PrintScreen()
		{
			Bitmap bmp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics gr = Graphics.FromImage(bmp);
			gr.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0, Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);
			gr.Dispose();

			SaveFileDialog dlg = new SaveFileDialog();
			dlg.FileName = "TimeExpertScreen";
			dlg.Filter = "Obraz (jpeg)|*.jpg|Wszystkie pliki|*.*";
			dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			if(dlg.ShowDialog() == DialogResult.OK)
				bmp.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
			bmp.Dispose();
			dlg.Dispose();
		}

		public static void PrintScreen(Form form)
		{
			// Captures the smallest rectangle covering both the given form and the main form. With
			// a form spanning 100 to 500 and the main form spanning 0 to 800, x1 is 0 and the
			// width is 800.
			int x1 = form.Left < FormMain.mInstance.Left ? form.Left : FormMain.mInstance.Left;
			int x2 = form.Right > FormMain.mInstance.Right ? form.Right : FormMain.mInstance.Right;
			int y1 = form.Top < FormMain.mInstance.Top ? form.Top : FormMain.mInstance.Top;
			int y2 = form.Bottom > FormMain.mInstance.Bottom ? form.Bottom : FormMain.mInstance.Bottom;

			int w = x2 - x1;
			int h = y2 - y1;

			Bitmap bmp = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics gr = Graphics.FromImage(bmp);
			gr.CopyFromScreen(x1, y1, 0, 0, new Size(w, h), CopyPixelOperation.SourceCopy);
			gr.Dispose();

			SaveFileDialog dlg = new SaveFileDialog();
			dlg.FileName = "TimeExpertScreen";
			dlg.Filter = "Obraz (jpeg)|*.jpg|Wszystkie pliki|*.*";
			dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			if (dlg.ShowDialog() == DialogResult.OK)
				bmp.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
			bmp.Dispose();
			dlg.Dispose();
		}
	}
}
