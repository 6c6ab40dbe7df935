/*
 * Serves as the base control for items placed on a template, with mType marking each as text,
 * table or image. Drawing, printing, PDF output, editing, loading, saving and font changes are
 * virtual hooks that do nothing here, and the bool overloads taking a bottom limit and a ref
 * offset return true. mForm, mPanel and mTemplate are filled from outside and used by the shared
 * handlers. AddEditHandles gives a designer-less item move, resize and remove handles that track
 * the pointer in mMouseX and mMouseY. SetSelection passes a font and colour to EvtSelection
 * subscribers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelviRel
{
  public class ControlTemplateItem : UserControl
  {
    /// <summary>
    /// Raised by SetSelection with the selected font and colour.
    /// </summary>
    public event EventSelection EvtSelection;

    public FormTemplate mForm = null;
    /// <summary>
    /// The surface the items sit on; dragging an item invalidates the item's area on it.
    /// </summary>
    public PictureBox mPanel = null;

    public Template mTemplate = null;
    /// <summary>
    /// Stays Text until a derived constructor sets its own kind.
    /// </summary>
    public Type mType = Type.Text;
    public int mMouseX = 0;
    public int mMouseY = 0;
    public bool mPrinted = false;

    public enum Type
    {
      Text,
      Table,
      Image
    }

    public ControlTemplateItem()
    {
    }

    public virtual void Draw(Graphics g)
    {
    }

    public virtual void Prepare()
    {
    }

    public virtual void Print(Graphics g, int x, int y)
    {
    }

    public virtual bool Print(Graphics g, int x, int y, int bottom, ref int offset)
    {
      return true;
    }

    public virtual void MakePdf(PdfSharp.Drawing.XGraphics g, int x, int y)
    {
    }

    public virtual bool MakePdf(PdfSharp.Drawing.XGraphics g, int x, int y, int bottom, ref int offset)
    {
      return true;
    }

    public virtual bool Ghost(int y, int bottom, ref int offset)
    {
      return true;
    }

    public virtual void Ghost()
    {
    }

    public virtual void BeginEdit()
    {
    }

    public virtual void EndEdit()
    {
    }

    public virtual void Load(DataStreamGroup group)
    {
    }

    public virtual void Save(DataStream stream)
    {
    }

    /// <summary>
    /// The font in world units, a world unit being 1/100 inch as on a printed page, so that it
    /// prints at its size whatever page unit the page is drawn in.
    /// </summary>
    protected static Font GetPrintFont(Font font, FontStyle style)
    {
      // For example, 12 pt gives 12 * 100 / 72 ≈ 16.67 world units, since 12 pt is 1/6 inch.
      return new Font(font.FontFamily, font.SizeInPoints * 100 / 72, style, GraphicsUnit.World);
    }

    /// <summary>
    /// Gives an item built without a designer the handles ControlTemplateImage has: Ctrl with the
    /// left button on surface moves the item, the grip in its bottom right corner resizes it, and
    /// its context menu removes it.
    /// </summary>
    protected void AddEditHandles(Control surface, string remove)
    {
      // Replaces any earlier context menu. The surface gets the same strip, so right-clicking it
      // also offers removal.
      ContextMenuStrip = new ContextMenuStrip();
      ContextMenuStrip.Items.Add(remove, Properties.Resources.MenuItemRemove, new EventHandler(menuItemRemove_Click));
      surface.ContextMenuStrip = ContextMenuStrip;

      Panel grip = new Panel();
      grip.BackColor = Color.White;
      grip.BackgroundImage = Properties.Resources.ResizeNWSE;
      grip.BackgroundImageLayout = ImageLayout.Center;
      grip.Cursor = Cursors.SizeNWSE;
      grip.Size = new Size(10, 10);
      // Placed from the current client size, so the item should be sized before the call; the
      // anchor then keeps the grip in the corner.
      grip.Location = new Point(ClientSize.Width - 10, ClientSize.Height - 10);
      grip.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      grip.MouseMove += new MouseEventHandler(grip_MouseMove);
      Controls.Add(grip);
      // Added last, so it is brought to the front to stay above the surface.
      grip.BringToFront();
      surface.MouseMove += new MouseEventHandler(surface_MouseMove);
    }

    private void menuItemRemove_Click(object sender, EventArgs e)
    {
      mForm.RemoveItem();
    }

    private void grip_MouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        Width += e.X - mMouseX;
        Height += e.Y - mMouseY;
        // Invalidates child controls too, since the item has no single picture box to repaint.
        Invalidate(true);
      }
      else
      {
        mMouseX = e.X;
        mMouseY = e.Y;
      }
    }

    private void surface_MouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control)
      {
        // Works like the grip: the offset stored while the button is up is subtracted, and as the
        // item moves with the pointer that offset stays put.
        Location = new Point(Left + e.X - mMouseX, Top + e.Y - mMouseY);
        mPanel.Invalidate(new Rectangle(Left, Top, Width, Height));
      }
      else
      {
        mMouseX = e.X;
        mMouseY = e.Y;
      }
    }

    public void SetSelection(Font font, Color color)
    {
      // Returns before touching mForm when nothing is subscribed.
      if (EvtSelection == null) return;
      mForm.EnableTextEdit(true);
      EvtSelection(font, color);
    }

    public virtual void SetFont(string font)
    {
    }

    public virtual void SetFontSize(float size)
    {
    }

    public virtual void SetFontBold()
    {
    }

    public virtual void SetFontItalic()
    {
    }

    public virtual void SetFontUnderline()
    {
    }

    public virtual void SetFontColor(Color color)
    {
    }

    public virtual void SetFontAlign(HorizontalAlignment alignment)
    {
    }
  }
}
