/*
 * Tracks which tool the main page shows, stored as the tool's display name in SelectedTool. Each
 * Is... flag is true only when that name equals one exact string, so at most one flag is true, and
 * an empty or unknown name makes all five false. The setter re-announces all five flags, because
 * they are computed and have no setters.
 */
namespace TFS_Admin_Tools_Front.ViewModels
{
    public class MainPageVM : INotifyBasic
    {
        private string selectedTool;

        /// <summary>
        /// Starting empty means no tool is shown until SelectTool is called.
        /// </summary>
        public MainPageVM()
        {
            SelectedTool = "";
        }
        public string SelectedTool
        {
            get { return selectedTool; }
            set
            {
                // SelectedTool itself is not announced; only the five flags that read it are.
                selectedTool = value;
                OnPropertyChange("IsWICopy");
                OnPropertyChange("IsWITemplate");
                OnPropertyChange("IsValues");
                OnPropertyChange("IsPermission");
                OnPropertyChange("IsCodeCopy");
            }
        }
        public bool IsWICopy
        {
            get
            {
                // The comparison is exact and case-sensitive, so callers must pass these display
                // names character for character.
                if (SelectedTool == "Copy Work Items")
                    return true;
                else return false;
            }
        }
        public bool IsWITemplate
        {
            get
            {
                if (SelectedTool == "Work Item Templates")
                    return true;
                else return false;
            }
        }
        public bool IsValues
        {
            get
            {
                if (SelectedTool == "Change Work items Values")
                    return true;
                else return false;
            }
        }
        public bool IsPermission
        {
            get
            {
                if (SelectedTool == "Premmisions Manager")
                    return true;
                else return false;
            }
        }
        public bool IsCodeCopy
        {
            get
            {
                if (SelectedTool == "Copy Code")
                    return true;
                else return false;
            }
        }

        public void SelectTool(string selected)
        {
            SelectedTool = selected;
        }
    }
}
