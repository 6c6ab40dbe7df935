/*
 * A WinForms control that shows door events as they arrive, the details of the employee behind the
 * selected event, and a list of who is present that refreshes periodically. Event takes
 * "text|serial" strings, possibly from another thread, and inserts each as the top row; selecting
 * a row fills the detail panel through Select. A UI timer and a background loader thread hand work
 * back and forth through mPresenceState, and the tick that sees loaded data rebuilds the presence
 * list. The print templates read their rows from that presence list.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Data;

namespace PelviRel
{
  public class ControlDoor : ControlModule
  {
    /// <summary>
    /// Handshake between the timer and GetEvents: 0 means start a load, 1 means a load is running,
    /// 2 means the data is ready to show. It is static, so every instance shares it.
    /// </summary>
    public static int mPresenceState = 0;

    private Panel panelData;
    private Label labelInfoMain;
    private Label labelNumber;
    private Label labelOffice;
    private Label labelSurname;
    private Label labelName;
    private PictureBox pictureBox;
    private Splitter splitter;
    private ControlDataView cDataView;
    private Button buttonInfoAddon;
    private Label labelInfoAddon;
    private Employee mEmployee = null;
    private Label labelGroup;
    private Panel panelPresence;
    private Splitter splitterPresence;
    private Label labelPresence;
    private ControlDataView cDataViewPresence;
    private ContextMenuStrip contextMenuStrip;
    private ToolStripMenuItem menuItemPrintPreview;
    private ToolStripMenuItem menuItemPrint;
    private ToolStripMenuItem menuItemExport;
    private System.Windows.Forms.Timer timerPresence;

    /// <summary>
    /// Set while the notes dialog is open, so that arriving events do not move the selection away
    /// from the employee being edited.
    /// </summary>
    private bool mBlockSelection = false;


    private System.ComponentModel.IContainer components = null;

    private void ControlDoor_Load(object sender, EventArgs e)
    {

    }

    public ControlDoor()
    {
      InitializeComponent();
    }

    public override void Init()
    {
      mName = "Door";
      mTemplateName = "Obecni";

      cDataView.AddColumn("Data",      120, DataType.Text, SortType.None, 0, true, false, false, Align.Left);
      cDataView.AddColumn("Pracownik", cDataView.Width - 140, DataType.Text, SortType.None, 0, true, false, false, Align.Left);
      cDataView.EventSelection += new EventDataViewSelection(Select);

      cDataViewPresence.mSelRows = false;
      cDataViewPresence.AddColumn("Pracownik", cDataViewPresence.Width - 20, DataType.Text, SortType.None, 0, true, false, false, Align.Left);
      panelData.Visible = false;
      // Starts the presence cycle; the first tick comes after the designer's interval of 1000 ms.
      timerPresence.Enabled = true;
      cDataView.DeselectItems();
      cDataView.UpdateData();

      mInit = false;

      Template.CreateMenu(this, contextMenuStrip);
    }

    public void Event(string data)
    {
      // Invoke runs this same method again on the UI thread, and the caller waits until it
      // finishes.
      if (InvokeRequired)
      {
        Invoke(new EventCallbackData(Event), new object[] { data });
      }
      else
      {
        // The first field is shown as-is and the second is the card serial; for example,
        // "08:15|12345" looks up serial 12345. If the serial cannot be parsed, the lookup uses 0.
        string[] items = data.Split('|');
        if (items.Length < 2)
          return;

        long serial = 0;
        long.TryParse(items[1], out serial);
        Employee employee = Card.GetEmployee(serial);

        // The employee is stored as the row tag, which Select reads back; a row with no employee
        // shows "Niezdefiniowany" and hides the detail panel when selected.
        DataViewRow row = new DataViewRow(employee);
        row.Add(items[0]);
        row.Add(employee != null ? employee.FullName : "Niezdefiniowany");
        cDataView.InsertRow(0, row);
        if (!mBlockSelection)
        {
          cDataView.DeselectItems();
          cDataView.Select(row);
        }
        cDataView.UpdateData();
      }
    }

    public void Select(object sender, DataViewItem item)
    {
      if (item == null || item.mTag == null)
      {
        panelData.Visible = false;
        return;
      }
      mEmployee = (Employee)item.mTag;

      // Disposes the previous photo before loading the next one, so each selection releases the
      // image it replaces.
      if (pictureBox.Image != null)
      {
        pictureBox.Image.Dispose();
        pictureBox.Image = null;
      }
      pictureBox.Image = mEmployee.GetPhoto();
      labelName.Text = mEmployee.mName;
      labelSurname.Text = mEmployee.mSurname;
      labelOffice.Text = mEmployee.mOffice;
      labelNumber.Text = mEmployee.mNumber.ToString();
      labelGroup.Text = mEmployee.mGroup.mName;
      labelInfoMain.Text = mEmployee.mInfoMain;
      labelInfoAddon.Text = mEmployee.mInfoAddon;

      panelData.Visible = true;
    }




    private void buttonInfoAddon_Click(object sender, EventArgs e)
    {
      // mEmployee is set because this button sits on panelData, which Select shows only after
      // assigning it. The edited note is saved only when the dialog returns OK.
      mBlockSelection = true;
      FormInfoAddon f = new FormInfoAddon(mEmployee.mInfoAddon);
      if (f.ShowDialog(this) == DialogResult.OK)
      {
        mEmployee.mInfoAddon = f.textBox.Text;
        mEmployee.Update(Employee.Base.InfoAddon);
        labelInfoAddon.Text = mEmployee.mInfoAddon;
      }
      mBlockSelection = false;
      f.Dispose();
    }

    private void timerPresence_Tick(object sender, EventArgs e)
    {
      // The timer is paused while the tick runs and restarted at the end with whichever interval
      // was chosen below.
      timerPresence.Enabled = false;

      // In state 0 a load starts and the timer polls every second; in state 1 nothing happens; in
      // state 2 the list is rebuilt and the next load waits 60 s.
      if (mPresenceState == 0)
      {
        mPresenceState = 1;
        timerPresence.Interval = 1000;
        new Thread(GetEvents).Start();
      }
      else if (mPresenceState == 2)
      {
        cDataViewPresence.ClearData();
        foreach (Employee employee in Employee.mList)
        {
          if (AccessControlEvent.GetPresence(employee.mId))
          {
            DataViewRow row = new DataViewRow(employee);
            row.Add(employee.FullName);
            cDataViewPresence.AddRow(row);
          }
        }
        cDataViewPresence.SortRows();
        cDataViewPresence.UpdateData();
        labelPresence.Text = string.Format("Obecnych: {0}", cDataViewPresence.mRows.Count);

        mPresenceState = 0;
        timerPresence.Interval = 60000;
      }

      timerPresence.Enabled = true;
    }

    /// <summary>
    /// Runs on the background thread. It loads events from one day back to six hours ahead, then
    /// sets state 2 so the next tick shows them.
    /// </summary>
    private void GetEvents()
    {
      Employee.Select();
      ScannerItem.Select();
      AccessControlEvent.Select(DateTime.Now.AddDays(-1), DateTime.Now.AddHours(6));
      mPresenceState = 2;
    }

    /// <summary>
    /// Exports the event list in cDataView, not the presence list.
    /// </summary>
    private void menuItemExport_Click(object sender, EventArgs e)
    {
      if (Export.ShowSaveFileDialog())
      {
        Export.ExcelBegin();
        Export.ExcelSetColumnsSize(cDataView);
        Export.ExcelTitle(mTitle);
        Export.ExcelDataView(cDataView);
        Export.ExcelEnd();
      }
    }

    private void menuItemPrintPreview_Click(object sender, EventArgs e)
    {
      Template.PrintPreview(GetTemplateActiveFullname());
    }

    private void menuItemPrint_Click(object sender, EventArgs e)
    {
      Template.Print(GetTemplateActiveFullname(), false);
    }

    public override string GetTemplateData(string data)
    {
      return "";
    }
    /// <summary>
    /// The only table field is the employee name of the given presence row; the row index is
    /// expected to have passed CheckTemplateTableRow.
    /// </summary>
    public override string GetTemplateTableData(string table, string data, int row)
    {
      switch (data)
      {
        case "#pracownik":
          return cDataViewPresence.mRows[row].mCells[0].mText;
      }
      return "";
    }
    /// <summary>
    /// Returning false for an index outside the presence rows marks where the template table ends.
    /// </summary>
    public override bool CheckTemplateTableRow(string table, int index)
    {
      if (index < 0 || index >= cDataViewPresence.mRows.Count || cDataViewPresence.mRows.Count == 0)
        return false;
      return true;
    }
    public override string[] GetTemplateData()
    {
      return new string[]  {
                             "#grupa"
                           };
    }
    public override string[] GetTableTemplateData(string table)
    {
      return new string[]  { 
                             "#pracownik"
                           };
    }

    /// <summary>
    /// Disposes the designer components container, which holds the timer and the context menu.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.panelData = new System.Windows.Forms.Panel();
      this.labelGroup = new System.Windows.Forms.Label();
      this.labelInfoAddon = new System.Windows.Forms.Label();
      this.buttonInfoAddon = new System.Windows.Forms.Button();
      this.labelInfoMain = new System.Windows.Forms.Label();
      this.labelNumber = new System.Windows.Forms.Label();
      this.labelOffice = new System.Windows.Forms.Label();
      this.labelSurname = new System.Windows.Forms.Label();
      this.labelName = new System.Windows.Forms.Label();
      this.pictureBox = new System.Windows.Forms.PictureBox();
      this.splitter = new System.Windows.Forms.Splitter();
      this.cDataView = new PelviRel.ControlDataView();
      this.panelPresence = new System.Windows.Forms.Panel();
      this.labelPresence = new System.Windows.Forms.Label();
      this.cDataViewPresence = new PelviRel.ControlDataView();
      this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuItemPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
      this.menuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
      this.menuItemExport = new System.Windows.Forms.ToolStripMenuItem();
      this.splitterPresence = new System.Windows.Forms.Splitter();
      this.timerPresence = new System.Windows.Forms.Timer(this.components);
      this.panelData.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      this.panelPresence.SuspendLayout();
      this.contextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelData
      // 
      this.panelData.Controls.Add(this.labelGroup);
      this.panelData.Controls.Add(this.labelInfoAddon);
      this.panelData.Controls.Add(this.buttonInfoAddon);
      this.panelData.Controls.Add(this.labelInfoMain);
      this.panelData.Controls.Add(this.labelNumber);
      this.panelData.Controls.Add(this.labelOffice);
      this.panelData.Controls.Add(this.labelSurname);
      this.panelData.Controls.Add(this.labelName);
      this.panelData.Controls.Add(this.pictureBox);
      this.panelData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelData.Location = new System.Drawing.Point(351, 0);
      this.panelData.Name = "panelData";
      this.panelData.Size = new System.Drawing.Size(404, 320);
      this.panelData.TabIndex = 5;
      // 
      // labelGroup
      // 
      this.labelGroup.AutoSize = true;
      this.labelGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelGroup.Location = new System.Drawing.Point(195, 105);
      this.labelGroup.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.labelGroup.Name = "labelGroup";
      this.labelGroup.Size = new System.Drawing.Size(80, 17);
      this.labelGroup.TabIndex = 10;
      this.labelGroup.Text = "Informatycy";
      // 
      // labelInfoAddon
      // 
      this.labelInfoAddon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelInfoAddon.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelInfoAddon.Location = new System.Drawing.Point(124, 252);
      this.labelInfoAddon.Name = "labelInfoAddon";
      this.labelInfoAddon.Size = new System.Drawing.Size(270, 62);
      this.labelInfoAddon.TabIndex = 9;
      this.labelInfoAddon.Text = "Wydano klucz 415";
      this.labelInfoAddon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // buttonInfoAddon
      // 
      this.buttonInfoAddon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonInfoAddon.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.buttonInfoAddon.Location = new System.Drawing.Point(6, 252);
      this.buttonInfoAddon.Name = "buttonInfoAddon";
      this.buttonInfoAddon.Size = new System.Drawing.Size(115, 62);
      this.buttonInfoAddon.TabIndex = 8;
      this.buttonInfoAddon.Text = "Uwagi";
      this.buttonInfoAddon.UseVisualStyleBackColor = true;
      this.buttonInfoAddon.Click += new System.EventHandler(this.buttonInfoAddon_Click);
      // 
      // labelInfoMain
      // 
      this.labelInfoMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelInfoMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelInfoMain.Location = new System.Drawing.Point(192, 133);
      this.labelInfoMain.Name = "labelInfoMain";
      this.labelInfoMain.Size = new System.Drawing.Size(202, 113);
      this.labelInfoMain.TabIndex = 5;
      this.labelInfoMain.Text = "Wydać klucze do pokoju 415.";
      this.labelInfoMain.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // labelNumber
      // 
      this.labelNumber.AutoSize = true;
      this.labelNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelNumber.Location = new System.Drawing.Point(195, 85);
      this.labelNumber.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.labelNumber.Name = "labelNumber";
      this.labelNumber.Size = new System.Drawing.Size(48, 17);
      this.labelNumber.TabIndex = 4;
      this.labelNumber.Text = "12345";
      // 
      // labelOffice
      // 
      this.labelOffice.AutoSize = true;
      this.labelOffice.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelOffice.Location = new System.Drawing.Point(195, 65);
      this.labelOffice.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.labelOffice.Name = "labelOffice";
      this.labelOffice.Size = new System.Drawing.Size(84, 17);
      this.labelOffice.TabIndex = 3;
      this.labelOffice.Text = "Programista";
      // 
      // labelSurname
      // 
      this.labelSurname.AutoSize = true;
      this.labelSurname.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelSurname.Location = new System.Drawing.Point(194, 35);
      this.labelSurname.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
      this.labelSurname.Name = "labelSurname";
      this.labelSurname.Size = new System.Drawing.Size(70, 24);
      this.labelSurname.TabIndex = 2;
      this.labelSurname.Text = "Nowak";
      // 
      // labelName
      // 
      this.labelName.AutoSize = true;
      this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelName.Location = new System.Drawing.Point(194, 8);
      this.labelName.Margin = new System.Windows.Forms.Padding(5, 5, 0, 0);
      this.labelName.Name = "labelName";
      this.labelName.Size = new System.Drawing.Size(83, 24);
      this.labelName.TabIndex = 1;
      this.labelName.Text = "Adam";
      // 
      // pictureBox
      // 
      this.pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pictureBox.Location = new System.Drawing.Point(6, 6);
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.Size = new System.Drawing.Size(180, 240);
      this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox.TabIndex = 0;
      this.pictureBox.TabStop = false;
      // 
      // splitter
      // 
      this.splitter.Location = new System.Drawing.Point(346, 0);
      this.splitter.Name = "splitter";
      this.splitter.Size = new System.Drawing.Size(5, 320);
      this.splitter.TabIndex = 4;
      this.splitter.TabStop = false;
      // 
      // cDataView
      // 
      this.cDataView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.cDataView.Dock = System.Windows.Forms.DockStyle.Left;
      this.cDataView.Location = new System.Drawing.Point(0, 0);
      this.cDataView.Name = "cDataView";
      this.cDataView.Size = new System.Drawing.Size(346, 320);
      this.cDataView.TabIndex = 3;
      // 
      // panelPresence
      // 
      this.panelPresence.Controls.Add(this.labelPresence);
      this.panelPresence.Controls.Add(this.cDataViewPresence);
      this.panelPresence.Dock = System.Windows.Forms.DockStyle.Right;
      this.panelPresence.Location = new System.Drawing.Point(760, 0);
      this.panelPresence.Name = "panelPresence";
      this.panelPresence.Size = new System.Drawing.Size(263, 320);
      this.panelPresence.TabIndex = 6;
      // 
      // labelPresence
      // 
      this.labelPresence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelPresence.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelPresence.Location = new System.Drawing.Point(0, 0);
      this.labelPresence.Name = "labelPresence";
      this.labelPresence.Size = new System.Drawing.Size(263, 40);
      this.labelPresence.TabIndex = 9;
      this.labelPresence.Text = "Obecnych: ";
      this.labelPresence.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // cDataViewPresence
      // 
      this.cDataViewPresence.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cDataViewPresence.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.cDataViewPresence.ContextMenuStrip = this.contextMenuStrip;
      this.cDataViewPresence.Location = new System.Drawing.Point(0, 43);
      this.cDataViewPresence.Name = "cDataViewPresence";
      this.cDataViewPresence.Size = new System.Drawing.Size(263, 277);
      this.cDataViewPresence.TabIndex = 8;
      // 
      // contextMenuStrip
      // 
      this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemPrintPreview,
            this.menuItemPrint,
            this.menuItemExport});
      this.contextMenuStrip.Name = "contextMenuStrip";
      this.contextMenuStrip.Size = new System.Drawing.Size(168, 70);
      // 
      // menuItemPrintPreview
      // 
      this.menuItemPrintPreview.Image = global::PelviRel.Properties.Resources.MenuItemPrintPreview;
      this.menuItemPrintPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.menuItemPrintPreview.Name = "menuItemPrintPreview";
      this.menuItemPrintPreview.Size = new System.Drawing.Size(167, 22);
      this.menuItemPrintPreview.Text = "Podgląd wydruku";
      this.menuItemPrintPreview.Click += new System.EventHandler(this.menuItemPrintPreview_Click);
      // 
      // menuItemPrint
      // 
      this.menuItemPrint.Image = global::PelviRel.Properties.Resources.MenuItemPrint;
      this.menuItemPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.menuItemPrint.Name = "menuItemPrint";
      this.menuItemPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
      this.menuItemPrint.Size = new System.Drawing.Size(167, 22);
      this.menuItemPrint.Text = "Drukuj";
      this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click);
      // 
      // menuItemExport
      // 
      this.menuItemExport.Image = global::PelviRel.Properties.Resources.MenuItemExport;
      this.menuItemExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.menuItemExport.Name = "menuItemExport";
      this.menuItemExport.Size = new System.Drawing.Size(167, 22);
      this.menuItemExport.Text = "Eksport zdarzeń do Excela";
      this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
      // 
      // splitterPresence
      // 
      this.splitterPresence.Dock = System.Windows.Forms.DockStyle.Right;
      this.splitterPresence.Location = new System.Drawing.Point(755, 0);
      this.splitterPresence.Name = "splitterPresence";
      this.splitterPresence.Size = new System.Drawing.Size(5, 320);
      this.splitterPresence.TabIndex = 7;
      this.splitterPresence.TabStop = false;
      // 
      // timerPresence
      // 
      this.timerPresence.Interval = 1000;
      this.timerPresence.Tick += new System.EventHandler(this.timerPresence_Tick);
      // 
      // ControlDoor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelData);
      this.Controls.Add(this.splitterPresence);
      this.Controls.Add(this.panelPresence);
      this.Controls.Add(this.splitter);
      this.Controls.Add(this.cDataView);
      this.Name = "ControlDoor";
      this.Size = new System.Drawing.Size(1023, 320);
      this.Load += new System.EventHandler(this.ControlDoor_Load);
      this.panelData.ResumeLayout(false);
      this.panelData.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      this.panelPresence.ResumeLayout(false);
      this.contextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
