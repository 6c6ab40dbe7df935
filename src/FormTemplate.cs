/*
 * Each item of one Template is placed on a white page picture box inside a scrolling panel, and
 * its focus, selection and context-menu events are hooked as it is added. mSelected follows the
 * item that last took focus and receives every formatting command, while item_Selection copies
 * that item's font back onto the strip. New items go into the template's mItems list as well as
 * onto the page, and RemoveItem takes them out of both. Nothing reaches the file until the save
 * button calls Template.Save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelviRel
{
  /// <summary>
  /// The template editor: the template's items on a page, moved and resized by their own handlers.
  /// Items can be added and removed and the template saved; the formatting tool strip applies to
  /// the text item last selected.
  /// </summary>
  public class FormTemplate : Form
  {
    private Template mTemplate;
    /// <summary>
    /// The item that last received focus; it is null at the start and after that item is removed.
    /// </summary>
    private ControlTemplateItem mSelected = null;
    /// <summary>
    /// The item whose context menu is opening, found by item_Opening; RemoveItem acts on it and
    /// then clears it.
    /// </summary>
    private ControlTemplateItem mMenuItem = null;
    /// <summary>
    /// True while item_Selection fills the strip, so that the combo boxes' change handlers do not
    /// write the shown font back to the item.
    /// </summary>
    private bool mUpdating = false;

    private ToolStrip toolStrip;
    private ToolStripComboBox comboBoxFont;
    private ToolStripComboBox comboBoxSize;
    private ToolStripButton buttonBold;
    private ToolStripButton buttonItalic;
    private ToolStripButton buttonUnderline;
    private ToolStripButton buttonColor;
    private ToolStripButton buttonLeft;
    private ToolStripButton buttonCenter;
    private ToolStripButton buttonRight;
    private Panel panelPage;
    private PictureBox pictureBoxPage;

    public FormTemplate(Template template)
    {
      InitializeComponent();
      mTemplate = template;
      Text = "Szablon: " + template.mFile;
      foreach (FontFamily family in FontFamily.Families)
        comboBoxFont.Items.Add(family.Name);
      // The step is 1 below 12, 2 below 28, then 4, giving 6 to 12, then 14 to 28 by twos, then
      // 32, 36, 40, 44 and 48.
      for (int size = 6; size <= 48; size += size < 12 ? 1 : size < 28 ? 2 : 4)
        comboBoxSize.Items.Add(size.ToString());
      foreach (ControlTemplateItem item in template.mItems)
        AddItem(item);
      // The strip stays disabled until a text item takes focus.
      EnableTextEdit(false);
    }

    private void AddItem(ControlTemplateItem item)
    {
      item.mForm = this;
      item.mPanel = pictureBoxPage;
      item.EvtSelection += new EventSelection(item_Selection);
      item.Enter += new EventHandler(item_Enter);
      item.ContextMenuStrip.Opening += new CancelEventHandler(item_Opening);
      pictureBoxPage.Controls.Add(item);
      item.BeginEdit();
    }

    private void AddNewItem(ControlTemplateItem item)
    {
      // A new item starts at 50, 50 and joins mItems, so saving and printing include it, then
      // comes to the front over the existing items.
      item.Location = new Point(50, 50);
      mTemplate.mItems.Add(item);
      AddItem(item);
      item.BringToFront();
    }

    /// <summary>
    /// Removes the item whose context menu was used.
    /// </summary>
    public void RemoveItem()
    {
      if (mMenuItem == null)
        return;
      mTemplate.mItems.Remove(mMenuItem);
      pictureBoxPage.Controls.Remove(mMenuItem);
      // Removing the focused item also clears the selection and disables the strip, because the
      // formatting handlers call mSelected.
      if (mSelected == mMenuItem)
      {
        mSelected = null;
        EnableTextEdit(false);
      }
      mMenuItem = null;
    }

    public void EnableTextEdit(bool enable)
    {
      foreach (ToolStripItem item in new ToolStripItem[] { comboBoxFont, comboBoxSize, buttonBold, buttonItalic, buttonUnderline, buttonColor, buttonLeft, buttonCenter, buttonRight })
        item.Enabled = enable;
    }

    private void item_Enter(object sender, EventArgs e)
    {
      mSelected = (ControlTemplateItem)sender;
      // Formatting applies only to text items; any other item type leaves the strip disabled.
      EnableTextEdit(mSelected.mType == ControlTemplateItem.Type.Text);
    }

    private void item_Opening(object sender, CancelEventArgs e)
    {
      // Each item's ContextMenuStrip is compared with the sender to find whose menu is opening.
      foreach (ControlTemplateItem item in mTemplate.mItems)
        if (item.ContextMenuStrip == sender)
          mMenuItem = item;
    }

    /// <summary>
    /// Shows the selected text's font on the tool strip.
    /// </summary>
    private void item_Selection(Font font, Color color)
    {
      mUpdating = true;
      comboBoxFont.SelectedItem = font.Name;
      comboBoxSize.Text = font.Size.ToString();
      buttonBold.Checked = font.Bold;
      buttonItalic.Checked = font.Italic;
      buttonUnderline.Checked = font.Underline;
      buttonColor.ForeColor = color;
      mUpdating = false;
    }

    private void buttonSave_Click(object sender, EventArgs e)
    {
      mTemplate.Save();
    }

    private void buttonText_Click(object sender, EventArgs e)
    {
      AddNewItem(new ControlTemplateText(mTemplate));
    }

    private void buttonTable_Click(object sender, EventArgs e)
    {
      AddNewItem(new ControlTemplateTable(mTemplate));
    }

    private void buttonImage_Click(object sender, EventArgs e)
    {
      ControlTemplateImage item = new ControlTemplateImage(mTemplate);
      AddNewItem(item);
      item.SetImage();
    }

    private void comboBoxFont_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!mUpdating && mSelected != null)
        mSelected.SetFont(comboBoxFont.Text);
    }

    private void comboBoxSize_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The size list holds only whole numbers, so the parse always gets one of the listed values.
      if (!mUpdating && mSelected != null)
        mSelected.SetFontSize(float.Parse(comboBoxSize.Text));
    }

    private void buttonBold_Click(object sender, EventArgs e)
    {
      mSelected.SetFontBold();
      // The check mark is flipped here rather than read back from the item.
      buttonBold.Checked = !buttonBold.Checked;
    }

    private void buttonItalic_Click(object sender, EventArgs e)
    {
      mSelected.SetFontItalic();
      buttonItalic.Checked = !buttonItalic.Checked;
    }

    private void buttonUnderline_Click(object sender, EventArgs e)
    {
      mSelected.SetFontUnderline();
      buttonUnderline.Checked = !buttonUnderline.Checked;
    }

    private void buttonColor_Click(object sender, EventArgs e)
    {
      ColorDialog dialog = new ColorDialog();
      dialog.Color = buttonColor.ForeColor;
      if (dialog.ShowDialog(this) != DialogResult.OK)
        return;
      mSelected.SetFontColor(dialog.Color);
      buttonColor.ForeColor = dialog.Color;
    }

    private void buttonAlign_Click(object sender, EventArgs e)
    {
      // All three alignment buttons share this handler; a sender that is neither left nor center
      // means right.
      mSelected.SetFontAlign(sender == buttonLeft ? HorizontalAlignment.Left : sender == buttonCenter ? HorizontalAlignment.Center : HorizontalAlignment.Right);
    }

    private void InitializeComponent()
    {
      this.toolStrip = new System.Windows.Forms.ToolStrip();
      this.comboBoxFont = new System.Windows.Forms.ToolStripComboBox();
      this.comboBoxSize = new System.Windows.Forms.ToolStripComboBox();
      this.buttonBold = new System.Windows.Forms.ToolStripButton("B", null, new System.EventHandler(this.buttonBold_Click));
      this.buttonItalic = new System.Windows.Forms.ToolStripButton("I", null, new System.EventHandler(this.buttonItalic_Click));
      this.buttonUnderline = new System.Windows.Forms.ToolStripButton("U", null, new System.EventHandler(this.buttonUnderline_Click));
      this.buttonColor = new System.Windows.Forms.ToolStripButton("Kolor", null, new System.EventHandler(this.buttonColor_Click));
      this.buttonLeft = new System.Windows.Forms.ToolStripButton("Do lewej", null, new System.EventHandler(this.buttonAlign_Click));
      this.buttonCenter = new System.Windows.Forms.ToolStripButton("Do środka", null, new System.EventHandler(this.buttonAlign_Click));
      this.buttonRight = new System.Windows.Forms.ToolStripButton("Do prawej", null, new System.EventHandler(this.buttonAlign_Click));
      this.panelPage = new System.Windows.Forms.Panel();
      this.pictureBoxPage = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPage)).BeginInit();
      this.toolStrip.SuspendLayout();
      this.panelPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip
      // 
      this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripButton("Zapisz", null, new System.EventHandler(this.buttonSave_Click)),
            new System.Windows.Forms.ToolStripSeparator(),
            new System.Windows.Forms.ToolStripButton("Dodaj tekst", null, new System.EventHandler(this.buttonText_Click)),
            new System.Windows.Forms.ToolStripButton("Dodaj tabelę", null, new System.EventHandler(this.buttonTable_Click)),
            new System.Windows.Forms.ToolStripButton("Dodaj grafikę", null, new System.EventHandler(this.buttonImage_Click)),
            new System.Windows.Forms.ToolStripSeparator(),
            this.comboBoxFont,
            this.comboBoxSize,
            this.buttonBold,
            this.buttonItalic,
            this.buttonUnderline,
            this.buttonColor,
            this.buttonLeft,
            this.buttonCenter,
            this.buttonRight});
      this.toolStrip.Name = "toolStrip";
      // 
      // comboBoxFont
      // 
      this.comboBoxFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxFont.Name = "comboBoxFont";
      this.comboBoxFont.Size = new System.Drawing.Size(160, 25);
      this.comboBoxFont.SelectedIndexChanged += new System.EventHandler(this.comboBoxFont_SelectedIndexChanged);
      // 
      // comboBoxSize
      // 
      this.comboBoxSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSize.Name = "comboBoxSize";
      this.comboBoxSize.Size = new System.Drawing.Size(50, 25);
      this.comboBoxSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxSize_SelectedIndexChanged);
      // 
      // buttonBold, buttonItalic, buttonUnderline
      // 
      this.buttonBold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.buttonItalic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.buttonUnderline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
      // 
      // panelPage
      // 
      this.panelPage.AutoScroll = true;
      this.panelPage.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.panelPage.Controls.Add(this.pictureBoxPage);
      this.panelPage.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelPage.Name = "panelPage";
      // 
      // pictureBoxPage
      // 
      this.pictureBoxPage.BackColor = System.Drawing.Color.White;
      this.pictureBoxPage.Location = new System.Drawing.Point(10, 10);
      this.pictureBoxPage.Name = "pictureBoxPage";
      this.pictureBoxPage.Size = new System.Drawing.Size(827, 1169);
      this.pictureBoxPage.TabStop = false;
      // 
      // FormTemplate
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(880, 640);
      this.Controls.Add(this.panelPage);
      this.Controls.Add(this.toolStrip);
      this.Name = "FormTemplate";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPage)).EndInit();
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      this.panelPage.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
