namespace PelviRel
{
  partial class ControlTemplateImage
  {
    /// <summary>
    /// Wymagana zmienna projektanta.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Wyczyść wszystkie używane zasoby.
    /// </summary>
    /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Kod generowany przez Projektanta składników

    /// <summary>
    /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
    /// jej zawartości w edytorze kodu.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.panelResizeNWSE = new System.Windows.Forms.Panel();
      this.panelResizeNS = new System.Windows.Forms.Panel();
      this.panelResizeWE = new System.Windows.Forms.Panel();
      this.pictureBox = new System.Windows.Forms.PictureBox();
      this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuItemSet = new System.Windows.Forms.ToolStripMenuItem();
      this.menuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      this.contextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelResizeNWSE
      // 
      this.panelResizeNWSE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.panelResizeNWSE.BackColor = System.Drawing.Color.White;
      this.panelResizeNWSE.BackgroundImage = global::PelviRel.Properties.Resources.ResizeNWSE;
      this.panelResizeNWSE.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.panelResizeNWSE.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
      this.panelResizeNWSE.Location = new System.Drawing.Point(56, 23);
      this.panelResizeNWSE.Margin = new System.Windows.Forms.Padding(0);
      this.panelResizeNWSE.Name = "panelResizeNWSE";
      this.panelResizeNWSE.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.panelResizeNWSE.Size = new System.Drawing.Size(10, 10);
      this.panelResizeNWSE.TabIndex = 26;
      this.panelResizeNWSE.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelResizeNWSE_MouseMove);
      // 
      // panelResizeNS
      // 
      this.panelResizeNS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelResizeNS.BackColor = System.Drawing.Color.White;
      this.panelResizeNS.BackgroundImage = global::PelviRel.Properties.Resources.ResizeNS;
      this.panelResizeNS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.panelResizeNS.Cursor = System.Windows.Forms.Cursors.SizeNS;
      this.panelResizeNS.Location = new System.Drawing.Point(0, 26);
      this.panelResizeNS.Margin = new System.Windows.Forms.Padding(0);
      this.panelResizeNS.Name = "panelResizeNS";
      this.panelResizeNS.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.panelResizeNS.Size = new System.Drawing.Size(57, 7);
      this.panelResizeNS.TabIndex = 25;
      this.panelResizeNS.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelResizeNS_MouseMove);
      // 
      // panelResizeWE
      // 
      this.panelResizeWE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelResizeWE.BackColor = System.Drawing.Color.White;
      this.panelResizeWE.BackgroundImage = global::PelviRel.Properties.Resources.ResizeWE;
      this.panelResizeWE.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.panelResizeWE.Cursor = System.Windows.Forms.Cursors.SizeWE;
      this.panelResizeWE.Location = new System.Drawing.Point(59, 0);
      this.panelResizeWE.Margin = new System.Windows.Forms.Padding(0);
      this.panelResizeWE.Name = "panelResizeWE";
      this.panelResizeWE.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.panelResizeWE.Size = new System.Drawing.Size(7, 24);
      this.panelResizeWE.TabIndex = 24;
      this.panelResizeWE.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelResizeWE_MouseMove);
      // 
      // pictureBox
      // 
      this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pictureBox.BackColor = System.Drawing.Color.White;
      this.pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.pictureBox.Location = new System.Drawing.Point(0, 0);
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.Size = new System.Drawing.Size(60, 27);
      this.pictureBox.TabIndex = 27;
      this.pictureBox.TabStop = false;
      this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
      this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
      // 
      // contextMenuStrip
      // 
      this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSet,
            this.menuItemRemove});
      this.contextMenuStrip.Name = "contextMenuStrip";
      this.contextMenuStrip.Size = new System.Drawing.Size(146, 48);
      // 
      // menuItemSet
      // 
      this.menuItemSet.Image = global::PelviRel.Properties.Resources.MenuItemAdd;
      this.menuItemSet.Name = "menuItemSet";
      this.menuItemSet.Size = new System.Drawing.Size(145, 22);
      this.menuItemSet.Text = "Ustaw grafikę";
      this.menuItemSet.Click += new System.EventHandler(this.menuItemSet_Click);
      // 
      // menuItemRemove
      // 
      this.menuItemRemove.Image = global::PelviRel.Properties.Resources.MenuItemRemove;
      this.menuItemRemove.Name = "menuItemRemove";
      this.menuItemRemove.Size = new System.Drawing.Size(145, 22);
      this.menuItemRemove.Text = "Usuń grafikę";
      this.menuItemRemove.Click += new System.EventHandler(this.menuItemRemove_Click);
      // 
      // openFileDialog
      // 
      this.openFileDialog.Filter = "Wszystkie pliki|*.*";
      this.openFileDialog.Title = "Ustaw grafikę";
      // 
      // ControlTemplateImage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.ContextMenuStrip = this.contextMenuStrip;
      this.Controls.Add(this.pictureBox);
      this.Controls.Add(this.panelResizeNWSE);
      this.Controls.Add(this.panelResizeNS);
      this.Controls.Add(this.panelResizeWE);
      this.MinimumSize = new System.Drawing.Size(45, 25);
      this.Name = "ControlTemplateImage";
      this.Size = new System.Drawing.Size(66, 33);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      this.contextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.Panel panelResizeNWSE;
    private System.Windows.Forms.Panel panelResizeNS;
    private System.Windows.Forms.Panel panelResizeWE;
    private System.Windows.Forms.PictureBox pictureBox;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem menuItemRemove;
    private System.Windows.Forms.ToolStripMenuItem menuItemSet;
    private System.Windows.Forms.OpenFileDialog openFileDialog;
  }
}
