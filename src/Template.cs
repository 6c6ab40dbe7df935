using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace PelviRel
{
  /// <summary>
  /// A print template: the items of one template file of a module, in Settings.mDataPath +
  /// "Szablony". Until the user saves one of their own, the file of that name shipped in the
  /// program's "Szablony" folder serves. A table that does not fit goes on to the next page.
  /// </summary>
  public class Template
  {
    private static List<ControlModule> mModules = new List<ControlModule>();

    public ControlModule mModule;
    public string mFile;
    public List<ControlTemplateItem> mItems = new List<ControlTemplateItem>();

    private int[] mOffsets;
    private int mPage;

    public Template(ControlModule module, string file)
    {
      mModule = module;
      mFile = file;
      string path = GetPath(file);
      if (!File.Exists(path))
        path = Path.Combine(Settings.mProgramPath, "Szablony", file);
      foreach (DataStreamItem item in new DataStream(path).mRoot.mItems)
      {
        switch (item.mName)
        {
          case "Text": mItems.Add(new ControlTemplateText((DataStreamGroup)item, this)); break;
          case "Table": mItems.Add(new ControlTemplateTable((DataStreamGroup)item, this)); break;
          case "Image": mItems.Add(new ControlTemplateImage((DataStreamGroup)item, this)); break;
        }
      }
    }

    /// <summary>
    /// The user's copy of a template file; the templates folder is created when missing.
    /// </summary>
    public static string GetPath(string file)
    {
      string folder = Settings.mDataPath + "Szablony";
      Directory.CreateDirectory(folder);
      return Path.Combine(folder, file);
    }

    public void Save()
    {
      DataStream stream = new DataStream();
      foreach (ControlTemplateItem item in mItems)
        item.Save(stream);
      stream.Save(GetPath(mFile), mFile);
    }

    /// <summary>
    /// Adds the item that opens the editor of the module's active template; the module's
    /// templates print through PrintPreview and Print from then on.
    /// </summary>
    public static void CreateMenu(ControlModule module, ContextMenuStrip menu)
    {
      mModules.Add(module);
      ToolStripMenuItem item = new ToolStripMenuItem("Edytuj szablon", Properties.Resources.MenuItemTemplateEdit, new EventHandler(menuItemEdit_Click));
      item.Tag = module;
      menu.Items.Add(new ToolStripSeparator());
      menu.Items.Add(item);
    }

    private static void menuItemEdit_Click(object sender, EventArgs e)
    {
      ControlModule module = (ControlModule)((ToolStripMenuItem)sender).Tag;
      if (module.GetTemplateActiveFullname() != "")
        new FormTemplate(new Template(module, module.GetTemplateActiveFullname())).ShowDialog(FormMain.mInstance);
    }

    /// <summary>
    /// The template of file, of the module whose template name it begins with; null for "".
    /// </summary>
    private static Template Get(string file)
    {
      foreach (ControlModule module in mModules)
        if (file != "" && file.StartsWith(module.mTemplateName + " - "))
          return new Template(module, file);
      return null;
    }

    public static void PrintPreview(string file)
    {
      Template template = Get(file);
      if (template == null)
        return;
      PrintPreviewDialog dialog = new PrintPreviewDialog();
      dialog.Document = template.CreateDocument();
      dialog.ShowDialog(FormMain.mInstance);
    }

    /// <summary>
    /// Prints to the default printer, or to the one the user picks when dialog is true.
    /// </summary>
    public static void Print(string file, bool dialog)
    {
      Template template = Get(file);
      if (template == null)
        return;
      PrintDocument document = template.CreateDocument();
      if (dialog)
      {
        PrintDialog print = new PrintDialog();
        print.Document = document;
        if (print.ShowDialog(FormMain.mInstance) != DialogResult.OK)
          return;
      }
      document.Print();
    }

    public PrintDocument CreateDocument()
    {
      PrintDocument document = new PrintDocument();
      document.DocumentName = mFile;
      document.BeginPrint += new PrintEventHandler(document_BeginPrint);
      document.PrintPage += new PrintPageEventHandler(document_PrintPage);
      return document;
    }

    private void document_BeginPrint(object sender, PrintEventArgs e)
    {
      mPage = 0;
      mOffsets = new int[mItems.Count];
      foreach (ControlTemplateItem item in mItems)
      {
        item.Prepare();
        item.mPrinted = false;
      }
    }

    /// <summary>
    /// The first page prints every item where it stands; the next pages go on with the tables
    /// that did not fit, from the top margin.
    /// </summary>
    private void document_PrintPage(object sender, PrintPageEventArgs e)
    {
      // A printer's page unit is 1/100 inch. Given as points scaled by 0.72 instead of as Display,
      // which is the same under GDI+, Mono's libgdiplus puts the text where the lines are.
      if (!((PrintDocument)sender).PrintController.IsPreview)
      {
        e.Graphics.PageUnit = GraphicsUnit.Point;
        e.Graphics.ScaleTransform(0.72f, 0.72f);
      }
      bool more = false;
      for (int i = 0; i < mItems.Count; i++)
      {
        ControlTemplateItem item = mItems[i];
        if (item.mPrinted)
          continue;
        if (item.mType == ControlTemplateItem.Type.Table)
          item.mPrinted = item.Print(e.Graphics, 0, mPage == 0 ? 0 : e.MarginBounds.Top - item.Top, e.MarginBounds.Bottom, ref mOffsets[i]);
        else
        {
          item.Print(e.Graphics, 0, 0);
          item.mPrinted = true;
        }
        more |= !item.mPrinted;
      }
      e.HasMorePages = more;
      mPage++;
    }
  }
}
