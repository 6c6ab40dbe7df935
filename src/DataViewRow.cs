/*
 * Rows of cells for a scrollable grid view. Each row owns its cells and points each cell back to
 * itself. The row draws its visible columns shifted by the view's scroll offset, then draws frozen
 * columns at offset zero on top of them. Selection applied to a row reaches every cell.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using System.Web;

namespace PelviRel
{
	public class DataViewItem
	{
		public object mTag = null;

		public virtual void Select (ControlDataView v, bool value) {}
		public virtual int GetCol() { return 0; }
		public virtual int GetRow() { return 0; }

		/// <summary>
		/// Rows return themselves, cells return their owning row, and any other item returns null.
		/// </summary>
		public DataViewRow ToRow()
		{
			if (this is DataViewRow) return (DataViewRow)this;
			if (this is DataViewCell) return ((DataViewCell)this).mRow;
			return null;
		}
	}

	public class DataViewRow : DataViewItem
	{
		public int           mY          = 0;
		public int           mIndex      = 0;
		public bool          mUnderline  = false;
		public List<DataViewCell> mCells = new List<DataViewCell>();
		
		public DataViewRow() {}
		public DataViewRow(object tag) { mTag = tag; }

		public void Add (string text) { Add(new DataViewCell (text, DataViewCell.mColor,  null)); }
		public void Add (string text, Color color) { Add(new DataViewCell (text, color, null)); }
		public void Add (string text, object tag) { Add(new DataViewCell (text, DataViewCell.mColor, tag)); }
		public void Add (string text, Color color, object tag) { Add(new DataViewCell (text, color, tag)); }
		public void Add (DataViewCell cell)
		{
			// The back-reference lets a cell's ToRow find this row.
			cell.mRow = this;
			mCells.Add (cell);
		}

		public void SetColumns (List<DataViewColumn> columns)
		{
			// Columns pair with cells by position, so the list needs at least as many entries as
			// there are cells, or indexing throws.
			for (int c=0; c<mCells.Count; c++) mCells[c].mColumn = columns[c];
		}

		public void SetColor (Color color) { foreach (DataViewCell cell in mCells) cell.SetColor (color); }
		public void SetBaseColor() { foreach (DataViewCell cell in mCells) cell.SetColor (DataViewCell.mColor); }
		
		public void Draw (ControlDataView v, Graphics g, int y)
		{
			mY = y;
			for (int c=v.mColVisibleFirst; c<=v.mColVisibleLast; c++)
			{
				// The display position c maps to a cell through the column's mIndex, so reordered
				// columns still find their data.
				mCells[v.mColumns[c].mIndex].Draw (v, g, -v.mColOffset, y);
			}
			// When a summary row exists, the last data row gets no separator line. With 5 rows,
			// only rows 0 to 3 get one.
			if (null == v.mRowSummary || (v.mRowSummary != null && mIndex < v.mRows.Count-1)) g.DrawLine (mUnderline ? v.mPenDark : v.mPen, v.mColumns[v.mColVisibleFirst].mBegin - v.mColOffset, y+v.mRowSize-1, v.mColumns[v.mColVisibleLast].mEnd - v.mColOffset-1, y+v.mRowSize-1);

			// Frozen columns are drawn after the scrolled ones, so they paint over whatever has
			// scrolled beneath them.
			if (v.mColFreeze != -1)
			{
				for (int c=0; c<=v.mColFreeze; c++)
				{
					mCells[v.mColumns[c].mIndex].Draw (v, g, 0, y);
				}
				if (null == v.mRowSummary || (v.mRowSummary != null && mIndex < v.mRows.Count-1)) g.DrawLine (mUnderline ? v.mPenDark : v.mPen, 0, y+v.mRowSize-1, v.mColumns[v.mColFreeze].mEnd-2, y+v.mRowSize-1);
			}
		}

		public void DrawSummary (ControlDataView v, Graphics g, int y)
		{
			mY = y;
			for (int c=v.mColVisibleFirst; c<=v.mColVisibleLast; c++)
			{
				mCells[v.mColumns[c].mIndex].DrawSummary (v, g, -v.mColOffset, y);
			}
			for (int c=0; c<=v.mColFreeze; c++)
			{
				mCells[v.mColumns[c].mIndex].DrawSummary (v, g, 0, y);
			}
		}

		public override void Select (ControlDataView v, bool value)
		{
			foreach (DataViewCell cell in mCells) cell.Select (v, value);
		}

		public override int GetCol() { return 0; }
		/// <summary>
		/// A whole row reports column 0 and its own index.
		/// </summary>
		public override int GetRow() { return mIndex; }
	}
}
