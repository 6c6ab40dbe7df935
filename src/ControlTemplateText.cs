/*
 * Holds a block of template text that the user edits in a borderless multiline text box and that
 * prints with the module's tag values put in. Font, colour and alignment live in mFont, mColor and
 * mAlign. Each of the font, colour and alignment methods replaces them and calls SetFormat, so the
 * text box shows the chosen format. Load and Save exchange the position, size, text and format
 * with a template group, and a loaded item stays hidden until BeginEdit.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PelviRel
{
  /// <summary>
  /// A text of the template. The module's tags (GetTemplateData()) in it are replaced by their
  /// values when it prints.
  /// </summary>
  public class ControlTemplateText : ControlTemplateItem
  {
    public Font mFont = new Font("Microsoft Sans Serif", 10f);
    public Color mColor = Color.Black;
    public HorizontalAlignment mAlign = HorizontalAlignment.Left;

    private TextBox textBox;

    public ControlTemplateText(Template template)
    {
      InitializeComponent();
      mTemplate = template;
      mType = ControlTemplateItem.Type.Text;
      AddEditHandles(textBox, "Usuń tekst");
      SetFormat();
    }

    public ControlTemplateText(DataStreamGroup group, Template template) : this(template)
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

    private void SetFormat()
    {
      textBox.Font = mFont;
      textBox.ForeColor = mColor;
      textBox.TextAlign = mAlign;
    }

    public override void Print(Graphics g, int x, int y)
    {
      string text = textBox.Text;
      // Tags are replaced one after another, in the order GetTemplateData lists them, with every
      // occurrence of each tag replaced.
      foreach (string tag in mTemplate.mModule.GetTemplateData())
        text = text.Replace(tag, mTemplate.mModule.GetTemplateData(tag));
      StringFormat format = new StringFormat();
      format.Alignment = mAlign == HorizontalAlignment.Left ? StringAlignment.Near : mAlign == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Far;
      // Without NoWrap the text wraps inside the control's area, inset one pixel for the border.
      using (Font font = GetPrintFont(mFont, mFont.Style))
      using (SolidBrush brush = new SolidBrush(mColor))
        g.DrawString(text, font, brush, new RectangleF(x + Left + 1, y + Top + 1, Width - 2, Height - 2), format);
    }

    public override void SetFont(string font)
    {
      mFont = new Font(font, mFont.Size, mFont.Style);
      SetFormat();
    }

    public override void SetFontSize(float size)
    {
      mFont = new Font(mFont.FontFamily, size, mFont.Style);
      SetFormat();
    }

    private void SetFontStyle(FontStyle style)
    {
      // XOR toggles only the given style bit: Bold on a Regular font gives Bold, Bold again gives
      // Regular, and bits such as Italic stay as they are.
      mFont = new Font(mFont, mFont.Style ^ style);
      SetFormat();
    }

    public override void SetFontBold()
    {
      SetFontStyle(FontStyle.Bold);
    }

    public override void SetFontItalic()
    {
      SetFontStyle(FontStyle.Italic);
    }

    public override void SetFontUnderline()
    {
      SetFontStyle(FontStyle.Underline);
    }

    public override void SetFontColor(Color color)
    {
      mColor = color;
      SetFormat();
    }

    public override void SetFontAlign(HorizontalAlignment alignment)
    {
      mAlign = alignment;
      SetFormat();
    }

    public override void Load(DataStreamGroup group)
    {
      foreach (DataStreamItem item in group.mItems)
      {
        switch (item.mName)
        {
          case "Position": Location = new Point(item.GetInt(0), item.GetInt(1)); break;
          case "Size": Size = new Size(item.GetInt(0), item.GetInt(1)); break;
          // The reader turns "\r\n" inside a quoted value into "\n", so line breaks are restored
          // to the form the multiline TextBox uses.
          case "Text": textBox.Text = item.GetString(0).Replace("\n", Environment.NewLine); break;
          // The size is parsed with the invariant culture, as Save writes it, so "10.5" reads the
          // same under a locale with a decimal comma.
          case "Font": mFont = new Font(item.GetString(0), float.Parse(item.GetString(1), CultureInfo.InvariantCulture), (FontStyle)item.GetInt(2)); break;
          case "Color": mColor = Color.FromArgb(item.GetInt(0)); break;
          case "Align": mAlign = (HorizontalAlignment)item.GetInt(0); break;
        }
      }
      // Applied once after all items, so the text box shows the loaded font, colour and alignment.
      SetFormat();
    }

    public override void Save(DataStream stream)
    {
      stream.AddGroup("Text");
      stream.AddData("Position", Left, Top);
      stream.AddData("Size", Width, Height);
      stream.AddData("Text", textBox.Text);
      stream.AddData("Font", mFont.Name, mFont.Size.ToString(CultureInfo.InvariantCulture), (int)mFont.Style);
      stream.AddData("Color", mColor.ToArgb());
      stream.AddData("Align", (int)mAlign);
      stream.EndGroup();
    }

    private void textBox_Enter(object sender, EventArgs e)
    {
      SetSelection(mFont, mColor);
    }

    private void InitializeComponent()
    {
      this.textBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // textBox
      // 
      this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.textBox.Multiline = true;
      this.textBox.Name = "textBox";
      this.textBox.Text = "Tekst";
      this.textBox.Enter += new System.EventHandler(this.textBox_Enter);
      // 
      // ControlTemplateText
      // 
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Controls.Add(this.textBox);
      this.MinimumSize = new System.Drawing.Size(45, 25);
      this.Name = "ControlTemplateText";
      this.Size = new System.Drawing.Size(200, 30);
      this.ResumeLayout(false);
    }
  }
}
