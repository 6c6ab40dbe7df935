/*
 * Holds an image element of a template: an image loaded from the templates folder under the data
 * path, plus that file's name relative to the folder. It draws the image scaled to fit its box.
 * Load and Save carry its position, size and file name through a DataStream group. SetImage,
 * reached from the context menu, lets the user pick a new file. While visible, the item's picture
 * box shows the image; while hidden, it appears only where Draw or Print is called, and BeginEdit
 * and EndEdit switch between the two. Ctrl with the left button on the picture moves the item, and
 * the three edge panels resize it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PelviRel
{
  public partial class ControlTemplateImage : ControlTemplateItem
  {
    /// <summary>
    /// Null until a file loads, and Draw then does nothing.
    /// </summary>
    public Image mImage = null;
    /// <summary>
    /// Relative to the templates folder; empty when no file is set or loading failed.
    /// </summary>
    public string mFilename = "";

    public ControlTemplateImage(Template template)
    {
      InitializeComponent();
      mTemplate = template;
      mType = ControlTemplateItem.Type.Image;
    }

    public ControlTemplateImage(DataStreamGroup group, Template template)
    {
      InitializeComponent();
      mTemplate = template;
      mType = ControlTemplateItem.Type.Image;
      Load(group);
      // A loaded item starts hidden and is shown only by BeginEdit.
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

    public void Draw(Graphics g, int x, int y)
    {
      if (mImage == null) return;
      // Uses the smaller ratio so the whole image fits: a 120x30 image in the 60x27 box gives 0.5
      // and 0.9, so it is drawn 60x15 at x, y. The image is placed at the top left corner, not
      // centred.
      float ratioW = (float)pictureBox.Width / mImage.Width;
      float ratioH = (float)pictureBox.Height / mImage.Height;
      float ratio = ratioW <= ratioH ? ratioW : ratioH;
      g.DrawImage(mImage, x, y,
                  mImage.Width * ratio, mImage.Height * ratio);
    }

    public override void Draw(Graphics g)
    {
      // The one pixel steps over the FixedSingle border, so the image lands where the picture box
      // shows it inside the item.
      Draw(g, Left + 1, Top + 1);
    }

    private void pictureBox_Paint(object sender, PaintEventArgs e)
    {
      Draw(e.Graphics, 0, 0);
    }

    public override void Print(Graphics g, int x, int y)
    {
      // x and y are the page origin, and the item's own position is added to it.
      x += Left + 1;
      y += Top + 1;
      Draw(g, x, y);
    }

    public void SetImage()
    {
      openFileDialog.InitialDirectory = Settings.mDataPath + "Szablony" + System.IO.Path.DirectorySeparatorChar;
      if (openFileDialog.ShowDialog(this) == DialogResult.OK)
      {
        try
        {
          // Image.FromFile throws for a file it can't read as an image, and the catch then leaves
          // the item as it was.
          Image image = Image.FromFile(openFileDialog.FileName);
          // For a file already under the templates folder, the stored name is its path relative to
          // that folder, which can include subfolders.
          string filename;
          // A file picked from outside the templates folder is copied into it, and only its bare
          // name is stored. A name already taken there gets a number, so the template never points
          // at another file; if the copy fails, the item keeps its image and filename.
          if (openFileDialog.FileName.IndexOf(Settings.mDataPath + "Szablony" + System.IO.Path.DirectorySeparatorChar) == -1)
          {
            string name = openFileDialog.FileName.Substring(openFileDialog.FileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
            filename = name;
            // If logo.png is already present, this tries logo (2).png, then logo (3).png, until a
            // free name is found.
            for (int i = 2; System.IO.File.Exists(Settings.mDataPath + "Szablony" + System.IO.Path.DirectorySeparatorChar + filename); i++)
              filename = System.IO.Path.GetFileNameWithoutExtension(name) + " (" + i + ")" + System.IO.Path.GetExtension(name);
            System.IO.File.Copy(openFileDialog.FileName, Settings.mDataPath + "Szablony" + System.IO.Path.DirectorySeparatorChar + filename);
          }
          else
            filename = openFileDialog.FileName.Substring((Settings.mDataPath + "Szablony" + System.IO.Path.DirectorySeparatorChar).Length);
          // The old image is disposed only after the new one has loaded and any copy has
          // succeeded.
          if (mImage != null) mImage.Dispose();
          mImage = image;
          mFilename = filename;
          pictureBox.Invalidate();
        }
        catch { }
      }
    }

    private void panelResizeWE_MouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        // mMouseX is taken only while the button is up. During a drag the anchored panel follows
        // the edge, so the pointer's offset in it returns towards the stored value and each move
        // adds just the new delta.
        Width += e.X - mMouseX;
        pictureBox.Invalidate();
      }
      else mMouseX = e.X;
    }

    private void panelResizeNS_MouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        Height += e.Y - mMouseY;
        pictureBox.Invalidate();
      }
      else mMouseY = e.Y;
    }

    private void panelResizeNWSE_MouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        Width += e.X - mMouseX;
        Height += e.Y - mMouseY;
        pictureBox.Invalidate();
      }
      else
      {
        mMouseX = e.X;
        mMouseY = e.Y;
      }
    }

    private void pictureBox_MouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control)
      {
        Location = new Point(Left + e.X - mMouseX, Top + e.Y - mMouseY);
        // Invalidates the item's new bounds on mPanel, which has to be set before a drag.
        mPanel.Invalidate(new Rectangle(Left, Top, Width, Height));
      }
      else
      {
        mMouseX = e.X;
        mMouseY = e.Y;
      }
    }

    public override void Load(DataStreamGroup group)
    {
      // Entries are matched by name in any order, and unknown names are skipped.
      foreach (DataStreamItem item in group.mItems)
      {
        switch (item.mName)
        {
          case "Position":
            Left = item.GetInt(0);
            Top = item.GetInt(1);
            break;

          case "Filename":
            // If reading the name or loading the file fails, the name is cleared and mImage stays
            // as it was.
            try
            {
              mFilename = item.GetString(0);
              mImage = Image.FromFile(Settings.mDataPath + "Szablony" + System.IO.Path.DirectorySeparatorChar + mFilename);
            }
            catch { mFilename = ""; }
            break;

          case "Size":
            Width = item.GetInt(0);
            Height = item.GetInt(1);
            break;
        }
      }
    }

    public override void Save(DataStream stream)
    {
      stream.AddGroup("Image");
      stream.AddData("Position", Left, Top);
      // With no loaded image, no Filename entry is written, so a file that failed to load drops
      // out on the next save.
      if (mImage != null) stream.AddData("Filename", mFilename);
      stream.AddData("Size", Width, Height);
      stream.EndGroup();
    }

    private void menuItemSet_Click(object sender, EventArgs e)
    {
      SetImage();
    }

    private void menuItemRemove_Click(object sender, EventArgs e)
    {
      mForm.RemoveItem();
    }
  }
}
