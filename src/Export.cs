/*
 * Builds an Excel XML Spreadsheet (SpreadsheetML) workbook in memory and writes it to an .xls
 * file. The state is static and shared: mFilename holds the target path, mExcelFile collects the
 * markup, and mExcelRow holds the sheet row index. A caller sets the path with ShowSaveFileDialog
 * or SetFilename and then calls ExcelBegin. Next it calls ExcelSetColumnsSize, then any mix of the
 * title, text, data view, summary and row-skip methods, and finally ExcelEnd, which closes the
 * markup and writes the file. Every row starts with an empty cell, so content begins in the second
 * column.
 */
using System;
using System.Text;
using System.IO;
using System.Security;
using System.Windows.Forms;

namespace PelviRel
{
	public class Export
	{
		/// <summary>
		/// The target path. CheckFile and ExcelEnd both read it, so it must be set before either of
		/// them runs.
		/// </summary>
		public static string mFilename;
		/// <summary>
		/// This is null until ExcelBegin runs. Every other Excel method appends to it, so
		/// ExcelBegin has to come first.
		/// </summary>
		static StringBuilder mExcelFile;
		/// <summary>
		/// The row where the next title or text line lands. ExcelBegin sets it to 2, which leaves
		/// row 1 blank. The data view and summary methods increment it before writing, so after
		/// they finish it names their last row.
		/// </summary>
		public static int mExcelRow;

		/// <summary>
		/// Returns true only when the user confirms a path and CheckFile can open that path for
		/// writing. On cancel, mFilename keeps its previous value.
		/// </summary>
		public static bool ShowSaveFileDialog()
		{
			SaveFileDialog save = new SaveFileDialog();
			save.Filter = "Excel|*.xls";
			if (save.ShowDialog(FormMain.mInstance) == DialogResult.OK)
			{
				mFilename = save.FileName;	
				return CheckFile();
			}
			return false;
		}

		/// <summary>
		/// Sets the path with no dialog and without the writability check that CheckFile does.
		/// </summary>
		public static void SetFilename(string filename)
		{
			mFilename = filename;
		}

		/// <summary>
		/// Starts a fresh workbook and discards any earlier unfinished markup. It declares the
		/// styles sTitle, sHeader, sRow and sSummary, which the row methods reference by StyleID.
		/// The Worksheet and Table elements stay open until ExcelEnd.
		/// </summary>
		public static void ExcelBegin()
		{
			mExcelFile = new StringBuilder();
			mExcelFile.Append("<?xml version=\"1.0\"?>\n");
			mExcelFile.Append("<?mso-application progid=\"Excel.Sheet\"?>\n");
			mExcelFile.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" ");
			mExcelFile.Append("xmlns:o=\"urn:schemas-microsoft-com:office:office\" ");
			mExcelFile.Append("xmlns:x=\"urn:schemas-microsoft-com:office:excel\" ");
			mExcelFile.Append("xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\" ");
			mExcelFile.Append("xmlns:html=\"http://www.w3.org/TR/REC-html40\">\n");
			mExcelFile.Append("<DocumentProperties xmlns=\"urn:schemas-microsoft-com:office:office\">");
			mExcelFile.Append("</DocumentProperties>");
			mExcelFile.Append("<ExcelWorkbook xmlns=\"urn:schemas-microsoft-com:office:excel\">\n");
			mExcelFile.Append("<ProtectStructure>False</ProtectStructure>\n");
			mExcelFile.Append("<ProtectWindows>False</ProtectWindows>\n");
			mExcelFile.Append("</ExcelWorkbook>\n");
			mExcelFile.Append("<Styles>\n");
			mExcelFile.Append(" <Style ss:ID=\"Default\" ss:Name=\"Normal\">\n");
			mExcelFile.Append("  <Alignment ss:Vertical=\"Bottom\"/>\n");
			mExcelFile.Append("  <Borders/>\n");
			mExcelFile.Append("  <Font/>\n");
			mExcelFile.Append("  <Interior/>\n");
			mExcelFile.Append("  <NumberFormat/>\n");
			mExcelFile.Append("  <Protection/>\n");
			mExcelFile.Append(" </Style>\n");
			mExcelFile.Append(" <Style ss:ID=\"sTitle\">\n");
			mExcelFile.Append("  <Font ss:Bold=\"1\"/>\n");
			mExcelFile.Append("  <Alignment ss:Vertical=\"Center\"/>\n");
			mExcelFile.Append(" </Style>\n");
			mExcelFile.Append(" <Style ss:ID=\"sHeader\">\n");
			mExcelFile.Append("  <Font ss:Bold=\"1\"/>\n");
			mExcelFile.Append("  <Alignment ss:Vertical=\"Center\" ss:WrapText=\"1\"/>\n");
			mExcelFile.Append("  <Borders>\n");
			mExcelFile.Append("   <Border ss:Position=\"Bottom\" ss:LineStyle=\"Continuous\" ss:Weight=\"2\"/>\n");
			mExcelFile.Append("   <Border ss:Position=\"Left\" ss:LineStyle=\"Continuous\" ss:Weight=\"2\"/>\n");
			mExcelFile.Append("   <Border ss:Position=\"Right\" ss:LineStyle=\"Continuous\" ss:Weight=\"2\"/>\n");
			mExcelFile.Append("   <Border ss:Position=\"Top\" ss:LineStyle=\"Continuous\" ss:Weight=\"2\"/>\n");
			mExcelFile.Append("  </Borders>\n");
			mExcelFile.Append(" <Interior ss:Color=\"#E4E4E4\" ss:Pattern=\"Solid\"/>\n");
			mExcelFile.Append(" </Style>\n");
			mExcelFile.Append(" <Style ss:ID=\"sRow\">\n");
			mExcelFile.Append("  <Alignment ss:Vertical=\"Center\" ss:WrapText=\"1\"/>\n");
			mExcelFile.Append("  <Borders>\n");
			mExcelFile.Append("   <Border ss:Position=\"Bottom\" ss:LineStyle=\"Continuous\" ss:Weight=\"1\"/>\n");
			mExcelFile.Append("   <Border ss:Position=\"Left\" ss:LineStyle=\"Continuous\" ss:Weight=\"1\"/>\n");
			mExcelFile.Append("   <Border ss:Position=\"Right\" ss:LineStyle=\"Continuous\" ss:Weight=\"1\"/>\n");
			mExcelFile.Append("  </Borders>\n");
			mExcelFile.Append(" </Style>\n");
			mExcelFile.Append(" <Style ss:ID=\"sSummary\">\n");
			mExcelFile.Append("  <Font ss:Bold=\"1\"/>\n");
			mExcelFile.Append("  <Alignment ss:Vertical=\"Center\"/>\n");
			mExcelFile.Append("  <Borders>\n");
			mExcelFile.Append("   <Border ss:Position=\"Bottom\" ss:LineStyle=\"Continuous\" ss:Weight=\"2\"/>\n");
			mExcelFile.Append("   <Border ss:Position=\"Left\" ss:LineStyle=\"Continuous\" ss:Weight=\"2\"/>\n");
			mExcelFile.Append("   <Border ss:Position=\"Right\" ss:LineStyle=\"Continuous\" ss:Weight=\"2\"/>\n");
			mExcelFile.Append("   <Border ss:Position=\"Top\" ss:LineStyle=\"Continuous\" ss:Weight=\"2\"/>\n");
			mExcelFile.Append("  </Borders>\n");
			mExcelFile.Append(" <Interior ss:Color=\"#E4E1CD\" ss:Pattern=\"Solid\"/>\n");
			mExcelFile.Append(" </Style>\n");
			mExcelFile.Append("</Styles>\n");
			mExcelFile.Append("<Worksheet ss:Name=\"Data\">\n");
			mExcelFile.Append("<Table>\n");
			mExcelRow = 2;
		}

		/// <summary>
		/// File.OpenWrite opens or creates the file without truncating it. Any failure, such as the
		/// file being held open elsewhere, shows an error box and returns false.
		/// </summary>
		static bool CheckFile()
		{
			try
			{
				FileStream fs = File.OpenWrite(mFilename);
				fs.Close();
			}
			catch
			{
				MessageBox.Show("Wskazany plik jest zablokowany!", "Export Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Closes the Table, Worksheet and Workbook elements that ExcelBegin opened, then writes
		/// the whole buffer to mFilename.
		/// </summary>
		public static void ExcelEnd()
		{
			mExcelFile.Append("</Table>\n");
			mExcelFile.Append("</Worksheet>\n");
			mExcelFile.Append("</Workbook>\n");

			// Any exception while creating or writing the file is caught and dropped, so the
			// caller gets no sign of failure.
			try
			{
				// FileMode.Create truncates an existing file, so an earlier export at the same
				// path is fully replaced.
				FileStream fs = File.Open(mFilename, FileMode.Create);		 
				// Encoding.Unicode writes UTF-16 with a byte order mark. The XML declaration names
				// no encoding, so that mark is what identifies it.
				StreamWriter stream = new StreamWriter(fs, Encoding.Unicode);
				stream.Write(mExcelFile.ToString());
				stream.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// In this format, Column elements come before the first Row of the Table, so this call
		/// belongs right after ExcelBegin. The first column is 13 wide and matches the empty lead
		/// cell of every row. After it comes one column per data view column, with AutoFitWidth off
		/// so that mSize is kept.
		/// </summary>
		public static void ExcelSetColumnsSize(ControlDataView dataView)
		{
			mExcelFile.Append("<Column ss:AutoFitWidth=\"0\" ss:Width=\"13\"/>\n");
			foreach (DataViewColumn column in dataView.mColumns)
				mExcelFile.Append("<Column ss:AutoFitWidth=\"0\" ss:Width=\"" + column.mSize + "\"/>\n");
		}

		public static void ExcelTitle(string text)
		{
			// The title is written at mExcelRow, and adding 2 leaves one blank row after it.
			// Example: straight after ExcelBegin, the title lands on row 2 and the next title or
			// text line lands on row 4.
			mExcelFile.Append("<Row ss:Index=\"" + mExcelRow + "\"><Cell><Data ss:Type=\"String\"></Data></Cell><Cell ss:StyleID=\"sTitle\"><Data ss:Type=\"String\">" + SecurityElement.Escape(text) + "</Data></Cell></Row>\n");
			mExcelRow += 2;
		}

		public static void ExcelText(string text)
		{
			// Uses the same layout without a style, and advances one row so that consecutive lines
			// stack with no gap.
			mExcelFile.Append("<Row ss:Index=\"" + mExcelRow + "\"><Cell><Data ss:Type=\"String\"></Data></Cell><Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(text) + "</Data></Cell></Row>\n");
			mExcelRow += 1;
		}

		/// <summary>
		/// Increments mExcelRow before the header and before each data row. Example: with mExcelRow
		/// at 4, row 4 stays blank, the header goes on 5, and two data rows go on 6 and 7. That
		/// leaves mExcelRow at 7, so call ExcelSetNextRow before a following title or text line.
		/// </summary>
		public static void ExcelDataView(ControlDataView dataView)
		{
			mExcelRow++;
			mExcelFile.Append("<Row ss:Index=\"" + mExcelRow + "\" ss:Height=\"" + dataView.mHeadSize + "\"><Cell><Data ss:Type=\"String\"></Data></Cell>");
			foreach (DataViewColumn column in dataView.mColumns)
				mExcelFile.Append("<Cell ss:StyleID=\"sHeader\"><Data ss:Type=\"String\">" + SecurityElement.Escape(column.mName).Replace("\n", "&#10;") + "</Data></Cell>");
			mExcelFile.Append("</Row>\n");

			foreach (DataViewRow row in dataView.mRows)
			{
				mExcelRow++;
				mExcelFile.Append("<Row ss:Index=\"" + mExcelRow + "\" ss:Height=\"" + dataView.mRowSize + "\"><Cell><Data ss:Type=\"String\"></Data></Cell>");
				foreach (DataViewCell cell in row.mCells)
					mExcelFile.Append("<Cell ss:StyleID=\"sRow\"><Data ss:Type=\"String\">" + SecurityElement.Escape(cell.mText).Replace("\n", "&#10;") + "</Data></Cell>");
				mExcelFile.Append("</Row>\n");
			}
		}

		/// <summary>
		/// Writes the cells of mRowSummary on the row directly below the last data row, in the
		/// bold, bordered, shaded sSummary style.
		/// </summary>
		public static void ExcelDataViewSummary(ControlDataView dataView)
		{
			mExcelRow++;
			mExcelFile.Append("<Row ss:Index=\"" + mExcelRow.ToString() + "\" ss:Height=\"" + dataView.mRowSize + "\"><Cell><Data ss:Type=\"String\"></Data></Cell>");
			foreach (DataViewCell cell in dataView.mRowSummary.mCells)
				mExcelFile.Append("<Cell ss:StyleID=\"sSummary\"><Data ss:Type=\"String\">" + SecurityElement.Escape(cell.mText) + "</Data></Cell>");
			mExcelFile.Append("</Row>\n");
		}

		/// <summary>
		/// Steps past the last row written by ExcelDataView or ExcelDataViewSummary. After a title
		/// or text line, it adds a blank row instead.
		/// </summary>
		public static void ExcelSetNextRow()
		{
			mExcelRow++;
		}
	}
}
