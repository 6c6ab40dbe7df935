using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelviRel
{
	public class DataViewColumn
	{
		public string mName = "";
		public int mSize = 0;
		public int mIndex = 0;
		public int mBegin = 0;
		public int mEnd = 0;
		public SortType mSortType = SortType.None;
		public Sort mSort = Sort.None;
		public Align mAlign = Align.Left;
	}

	public class DataViewCell : DataViewItem
	{
		/// <summary>
		/// The text colour a cell gets when none is given.
		/// </summary>
		public static Color mColor = Color.Black;

		public string mText = "";
		public Color mTextColor = mColor;
		public bool mSelected = false;
		public DataViewRow mRow = null;
		public DataViewColumn mColumn = null;

		public DataViewCell(string text, Color color, object tag)
		{
			mText = text;
			mTextColor = color;
			mTag = tag;
		}

		public void SetColor(Color color)
		{
			mTextColor = color;
		}

		public override void Select(ControlDataView v, bool value)
		{
			mSelected = value;
		}

		/// <summary>
		/// x is the horizontal scroll offset added to the column's position.
		/// </summary>
		public void Draw(ControlDataView v, Graphics g, int x, int y)
		{
			Draw(v, g, x, y, mSelected ? SystemBrushes.Highlight : SystemBrushes.Window, mSelected ? SystemColors.HighlightText : mTextColor, v.Font);
		}

		public void DrawSummary(ControlDataView v, Graphics g, int x, int y)
		{
			using (Font font = new Font(v.Font, FontStyle.Bold))
				Draw(v, g, x, y, SystemBrushes.Control, mTextColor, font);
		}

		private void Draw(ControlDataView v, Graphics g, int x, int y, Brush back, Color color, Font font)
		{
			Rectangle rect = new Rectangle(mColumn.mBegin + x, y, mColumn.mSize, v.mRowSize - 1);
			g.FillRectangle(back, rect);
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = mColumn.mAlign == Align.Left ? StringAlignment.Near : mColumn.mAlign == Align.Center ? StringAlignment.Center : StringAlignment.Far;
			format.Trimming = StringTrimming.EllipsisCharacter;
			using (SolidBrush brush = new SolidBrush(color))
				g.DrawString(mText, font, brush, new RectangleF(rect.X + 3, rect.Y, rect.Width - 6, rect.Height), format);
			g.DrawLine(v.mPen, rect.Right - 1, y, rect.Right - 1, y + v.mRowSize - 1);
		}
	}

	/// <summary>
	/// An owner-drawn list: a header of mHeadSize, rows of mRowSize drawn by DataViewRow, an optional
	/// summary row at the bottom and a vertical scroll bar when the rows outgrow the view. A click
	/// selects a row (mSelRows) or a cell and raises EventSelection with it, or with null.
	/// </summary>
	public class ControlDataView : UserControl
	{
		public event EventDataViewSelection EventSelection;

		public List<DataViewColumn> mColumns = new List<DataViewColumn>();
		public List<DataViewRow> mRows = new List<DataViewRow>();
		public DataViewRow mRowSummary = null;
		public bool mSelRows = true;
		public int mHeadSize = 20;
		public int mRowSize = 20;
		public int mColVisibleFirst = 0;
		public int mColVisibleLast = -1;
		public int mColOffset = 0;
		public int mColFreeze = -1;
		public Pen mPen = new Pen(Color.LightGray);
		public Pen mPenDark = new Pen(Color.Gray);

		private DataViewItem mSelected = null;
		private DataViewColumn mSortColumn = null;
		private VScrollBar mScroll = new VScrollBar();

		public ControlDataView()
		{
			DoubleBuffered = true;
			BackColor = SystemColors.Window;
			mScroll.Dock = DockStyle.Right;
			mScroll.Visible = false;
			mScroll.ValueChanged += new EventHandler(mScroll_ValueChanged);
			Controls.Add(mScroll);
		}

		/// <summary>
		/// sort is the column's initial Sort (0 none) and makes it the sort column; a column that
		/// is not visible gets no width; freeze keeps the columns up to this one in place. Every cell
		/// is drawn as text and none is edited, whatever dataType and edit say.
		/// </summary>
		public void AddColumn(string name, int size, DataType dataType, SortType sortType, int sort, bool visible, bool edit, bool freeze, Align align)
		{
			DataViewColumn column = new DataViewColumn();
			column.mName = name;
			column.mSize = visible ? size : 0;
			column.mIndex = mColumns.Count;
			column.mSortType = sortType;
			column.mSort = (Sort)sort;
			column.mAlign = align;
			mColumns.Add(column);
			if (column.mSort != Sort.None)
				mSortColumn = column;
			if (freeze)
				mColFreeze = column.mIndex;
			UpdateData();
		}

		public void InsertRow(int index, DataViewRow row)
		{
			row.SetColumns(mColumns);
			mRows.Insert(index, row);
		}

		public void AddRow(DataViewRow row)
		{
			row.SetColumns(mColumns);
			mRows.Add(row);
		}

		public void ClearData()
		{
			mRows.Clear();
			mSelected = null;
		}

		public void DeselectItems()
		{
			if (mSelected != null)
				mSelected.Select(this, false);
			mSelected = null;
			Invalidate();
		}

		public void Select(DataViewItem item)
		{
			item.Select(this, true);
			mSelected = item;
			Invalidate();
			if (EventSelection != null)
				EventSelection(this, item);
		}

		/// <summary>
		/// Orders the rows by the sort column, if one is set; rows that compare equal keep their
		/// order, and a column of SortType.None keeps the order as it is.
		/// </summary>
		public void SortRows()
		{
			if (mSortColumn == null || mSortColumn.mSortType == SortType.None)
				return;
			for (int r = 0; r < mRows.Count; r++)
				mRows[r].mIndex = r;
			mRows.Sort(CompareRows);
		}

		private int CompareRows(DataViewRow a, DataViewRow b)
		{
			DataViewCell x = a.mCells[mSortColumn.mIndex];
			DataViewCell y = b.mCells[mSortColumn.mIndex];
			int result;
			switch (mSortColumn.mSortType)
			{
				case SortType.Number: result = Helper.ParseInt(x.mText, 0).CompareTo(Helper.ParseInt(y.mText, 0)); break;
				case SortType.TagInt:
				case SortType.TagDateTime: result = ((IComparable)x.mTag).CompareTo(y.mTag); break;
				default: result = string.Compare(x.mText, y.mText); break;
			}
			if (mSortColumn.mSort == Sort.Desceding)
				result = -result;
			return result != 0 ? result : a.mIndex - b.mIndex;
		}

		/// <summary>
		/// Lays out the columns and rows again after a change and repaints.
		/// </summary>
		public void UpdateData()
		{
			int x = 0;
			foreach (DataViewColumn column in mColumns)
			{
				column.mBegin = x;
				x += column.mSize;
				column.mEnd = x;
			}
			mColVisibleFirst = 0;
			mColVisibleLast = mColumns.Count - 1;
			for (int r = 0; r < mRows.Count; r++)
				mRows[r].mIndex = r;

			int visible = Math.Max(1, (ClientSize.Height - mHeadSize - (mRowSummary != null ? mRowSize : 0)) / mRowSize);
			mScroll.Visible = mRows.Count > visible;
			mScroll.LargeChange = visible;
			mScroll.Maximum = Math.Max(0, mRows.Count - 1);
			if (!mScroll.Visible)
				mScroll.Value = 0;
			else if (mScroll.Value > mRows.Count - visible)
				mScroll.Value = mRows.Count - visible;
			Invalidate();
		}

		private void mScroll_ValueChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateData();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int bottom = ClientSize.Height - (mRowSummary != null ? mRowSize : 0);
			int y = mHeadSize;
			for (int r = mScroll.Value; r < mRows.Count && y < bottom; r++, y += mRowSize)
				mRows[r].Draw(this, g, y);
			if (mRowSummary != null)
				mRowSummary.DrawSummary(this, g, bottom);

			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			for (int c = mColVisibleFirst; c <= mColVisibleLast; c++)
			{
				Rectangle rect = new Rectangle(mColumns[c].mBegin - mColOffset, 0, mColumns[c].mSize - 1, mHeadSize - 1);
				g.FillRectangle(SystemBrushes.Control, rect);
				g.DrawRectangle(mPenDark, rect);
				g.DrawString(mColumns[c].mName, Font, SystemBrushes.ControlText, rect, format);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Y < mHeadSize)
				return;
			int r = (e.Y - mHeadSize) / mRowSize + mScroll.Value;
			DataViewItem item = null;
			if (r < mRows.Count)
			{
				item = mRows[r];
				if (!mSelRows)
				{
					item = null;
					foreach (DataViewColumn column in mColumns)
						if (e.X >= column.mBegin - mColOffset && e.X < column.mEnd - mColOffset)
							item = mRows[r].mCells[column.mIndex];
				}
			}
			DeselectItems();
			if (item != null)
				Select(item);
			else if (EventSelection != null)
				EventSelection(this, null);
		}
	}
}
