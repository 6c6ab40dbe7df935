/*
 * Draws one template table as a box in the editor and as rows on the printed page. The constructor
 * binds it to the module's first table and to the tag columns the module accepts, and Load may
 * replace both from a saved group. Print starts at a row offset held by the caller and stops when
 * the module reports no further row or the page bottom is reached. A false answer leaves offset at
 * the first unprinted row for the next page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelviRel
{
  /// <summary>
  /// A table of the template, bound to one of the module's tables (GetTemplateTables). Its columns
  /// are the module's table tags (GetTableTemplateData) that CheckTemplateTableData accepts; it
  /// prints a row while CheckTemplateTableRow answers true, and the summary row when the module
  /// has one.
  /// </summary>
  public class ControlTemplateTable : ControlTemplateItem
  {
    public string mTable = "";
    public List<string> mColumns = new List<string>();
    public Font mFont = new Font("Microsoft Sans Serif", 10f);

    private PictureBox pictureBox;

    public ControlTemplateTable(Template template)
    {
      InitializeComponent();
      mTemplate = template;
      mType = ControlTemplateItem.Type.Table;
      mTable = template.mModule.GetTemplateTables()[0];
      foreach (string data in template.mModule.GetTableTemplateData(mTable))
        if (template.mModule.CheckTemplateTableData(mTable, data))
          mColumns.Add(data);
      AddEditHandles(pictureBox, "Usuń tabelę");
    }

    /// <summary>
    /// Defaults come first, then Load overwrites what the group holds; the item stays hidden until
    /// BeginEdit.
    /// </summary>
    public ControlTemplateTable(DataStreamGroup group, Template template) : this(template)
    {
      Load(group);
      Visible = false;
    }

    public override void BeginEdit()
    {
      Visible = true;
    }

    public override void EndEdit()
    {
      Visible = false;
    }

    private int RowHeight
    {
      get { return mFont.Height + 6; }
    }

    private void DrawRow(Graphics g, int x, int y, string[] texts, bool bold)
    {
      // Columns split the width inside the border equally: Width 400 with 3 columns gives 132
      // pixels each. Max(1, ...) keeps an empty list from dividing by zero.
      int width = (Width - 2) / Math.Max(1, texts.Length);
      StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
      format.LineAlignment = StringAlignment.Center;
      using (Font font = GetPrintFont(mFont, bold ? FontStyle.Bold : mFont.Style))
        for (int c = 0; c < texts.Length; c++)
        {
          Rectangle rect = new Rectangle(x + c * width, y, width, RowHeight);
          g.DrawRectangle(Pens.Black, rect);
          g.DrawString(texts[c], font, Brushes.Black, new RectangleF(rect.X + 3, rect.Y, rect.Width - 6, rect.Height), format);
        }
    }

    /// <summary>
    /// "#pracownik" is headed "Pracownik".
    /// </summary>
    private string[] GetHeader()
    {
      string[] header = new string[mColumns.Count];
      for (int c = 0; c < header.Length; c++)
      {
        string name = mColumns[c].TrimStart('#');
        header[c] = name.Length > 0 ? char.ToUpper(name[0]) + name.Substring(1) : name;
      }
      return header;
    }

    /// <summary>
    /// Prints the header and the rows from offset on; when the next row would pass bottom, offset
    /// is where the next page goes on and the answer is false.
    /// </summary>
    public override bool Print(Graphics g, int x, int y, int bottom, ref int offset)
    {
      ControlModule module = mTemplate.mModule;
      x += Left + 1;
      y += Top + 1;
      // Drawn on every call, so each continued page repeats the header.
      DrawRow(g, x, y, GetHeader(), true);
      string[] texts = new string[mColumns.Count];
      // Each row is fitted before it is drawn. With RowHeight 22, y 100 after the header and
      // bottom 170, rows print at 100, 122 and 144; the row at 166 would end at 188, so the call
      // returns false with offset advanced by three.
      for (y += RowHeight; module.CheckTemplateTableRow(mTable, offset); offset++, y += RowHeight)
      {
        if (y + RowHeight > bottom)
          return false;
        for (int c = 0; c < texts.Length; c++)
          texts[c] = module.GetTemplateTableData(mTable, mColumns[c], offset);
        DrawRow(g, x, y, texts, false);
      }
      // If the summary does not fit, offset already points past the last row. The next call then
      // repeats the header and, should the row test still answer false, prints only the summary.
      if (!module.HaveTemplateTableSummary())
        return true;
      if (y + RowHeight > bottom)
        return false;
      for (int c = 0; c < texts.Length; c++)
        texts[c] = module.GetTemplateTableSummary(mTable, mColumns[c]);
      DrawRow(g, x, y, texts, true);
      return true;
    }

    private void pictureBox_Paint(object sender, PaintEventArgs e)
    {
      // The editor preview shows the header over one row of raw tag names.
      DrawRow(e.Graphics, 0, 0, GetHeader(), true);
      DrawRow(e.Graphics, 0, RowHeight, mColumns.ToArray(), false);
    }

    public override void Load(DataStreamGroup group)
    {
      foreach (DataStreamItem item in group.mItems)
      {
        switch (item.mName)
        {
          case "Position": Location = new Point(item.GetInt(0), item.GetInt(1)); break;
          case "Size": Size = new Size(item.GetInt(0), item.GetInt(1)); break;
          case "Table": mTable = item.GetString(0); break;
          case "Columns":
            // Saved columns replace the constructor's list entirely.
            mColumns.Clear();
            mColumns.AddRange(item.mValues);
            break;
        }
      }
    }

    public override void Save(DataStream stream)
    {
      stream.AddGroup("Table");
      stream.AddData("Position", Left, Top);
      stream.AddData("Size", Width, Height);
      stream.AddData("Table", mTable);
      stream.AddData("Columns", mColumns.ToArray());
      stream.EndGroup();
    }

    private void InitializeComponent()
    {
      this.pictureBox = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox
      // 
      this.pictureBox.BackColor = System.Drawing.Color.White;
      this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.TabStop = false;
      this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
      // 
      // ControlTemplateTable
      // 
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Controls.Add(this.pictureBox);
      this.MinimumSize = new System.Drawing.Size(45, 25);
      this.Name = "ControlTemplateTable";
      this.Size = new System.Drawing.Size(400, 60);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
