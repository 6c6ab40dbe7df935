/*
 * Base user control for module screens: ShowModule runs the overridable Init once, guarded by
 * mInit, before making the control visible, and HideModule just hides it. The other virtual
 * members give empty or default template answers for subclasses to override.
 */
using System.Windows.Forms;

namespace PelviRel
{
    public partial class ControlModule : UserControl
    {
        public bool mInit = false;
        public string mName = "";
        public string mTemplateName = "";
        public string mTitle = "";
        public string mTemplateActive = "Podstawowy";
        public string mHelpTopicId = "0";
        
        public ControlModule()
        {
            InitializeComponent();
        }

        public virtual void Init()
        {
        }

        public virtual void ShowModule()
        {
            // Init runs only while mInit is false; the flag is set after Init returns, so an
            // exception there leaves it false and the next call retries.
            if (!mInit)
            {
                Init();
                mInit = true;
            }

            Visible = true;
        }

        public virtual void HideModule()
        {
            Visible = false;
        }

        public virtual void SaveData(DataStream stream)
        {
        }

        public virtual string GetTemplateData(string data)
        {
            return "";
        }

        public virtual string[] GetTemplateData()
        {
            return new string[] { };
        }

        public virtual string GetTemplateTableData(string table, string data, int row)
        {
            return "";
        }

        public virtual string GetTemplateTableSummary(string table, string data)
        {
            return "";
        }

        public virtual string[] GetTableTemplateData(string table)
        {
            return new string[] { };
        }

        public virtual bool CheckTemplateTableRow(string table, int index)
        {
            return false;
        }

        public string GetTemplateActiveFullname()
        {
            // With mTemplateName "Report" and the default mTemplateActive this gives "Report -
            // Podstawowy.dat"; an empty mTemplateActive gives "" whatever the name.
            return (mTemplateActive != "" ? mTemplateName + " - " + mTemplateActive + ".dat" : "");
        }

        public virtual string[] GetTemplateTables()
        {
            // Unless overridden, a module reports one table named "Default".
            return new string[] {"Default"};
        }

        public virtual bool CheckTemplateTableData(string table, string data)
        {
            return true;
        }

        public virtual bool HaveTemplateTableSummary()
        {
            return false;
        }
    }
}
