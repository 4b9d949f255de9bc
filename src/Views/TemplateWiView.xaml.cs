/*
 * Code-behind for a work item template page that makes a new TemplatesWIVM its binding context and
 * passes each button to one view model call. These calls connect to the server, download or upload
 * global lists and work items, copy templates to a second server, select or clear every project or
 * work item, check a folder path, and search or clear projects. The handlers keep no state of
 * their own.
 */
using System.Windows;
using System.Windows.Controls;
using TFS_Admin_Tools_Front.ViewModels;

namespace TFS_Admin_Tools_Front.Views
{
    /// <summary>
    /// Interaction logic for TemplateWiView.xaml
    /// </summary>
    public partial class TemplateWiView : Page
    {
        public TemplatesWIVM TWIVM;
        public TemplateWiView(string collectionUrl)
        {
            InitializeComponent();
            TWIVM = new TemplatesWIVM();
            DataContext = TWIVM;
        }

        #region buttons

        private void DownLoadGlobalList(object sender, RoutedEventArgs e)
        {
            TWIVM.DownLoadGlobalList();
        }

        private void UpLoadGlobalList(object sender, RoutedEventArgs e)
        {
            TWIVM.UpLoadGlobalList();
        }

        private void DownLoadWorkItem(object sender, RoutedEventArgs e)
        {
            TWIVM.DownLoadWorkItems();
        }

        private void UpLoadWorkItem(object sender, RoutedEventArgs e)
        {
            TWIVM.UpLoadWorkItems();
        }

        private void CopyToSecondTfs(object sender, RoutedEventArgs e)
        {
            TWIVM.CopyTemplatesToTargetTfs();
        }

        private void ConectToTFS(object sender, RoutedEventArgs e)
        {
            TWIVM.ConnectTfs();
        }

        private void SelcetAllProjectClick(object sender, RoutedEventArgs e)
        {
            // Select-all and remove-all share SelectAllProject, with true to select every project
            // and false to clear them.
            TWIVM.SelectAllProject(true);
        }

        private void RemoveAllProjectClick(object sender, RoutedEventArgs e)
        {
            TWIVM.SelectAllProject(false);
        }



        private void SelcetAllWorkItemClick(object sender, RoutedEventArgs e)
        {
            // The work item buttons follow the same true or false pattern through
            // SelectAllWorkItems.
            TWIVM.SelectAllWorkItems(true);
        }

        private void RemoveAllWorkItemClick(object sender, RoutedEventArgs e)
        {
            TWIVM.SelectAllWorkItems(false);

        }

        private void CheckFolderCliked(object sender, RoutedEventArgs e)
        {
            // CheckFolderPath returns whether the folder check passed.
            var check = TWIVM.CheckFolderPath();
            if(!check)
            {
            }
        }

        private void SerchProjectClick(object sender, RoutedEventArgs e)
        {
            TWIVM.SerchProject();
        }

        private void ClearClick(object sender, RoutedEventArgs e)
        {
            // Clears the search by calling the view model, the counterpart of SerchProjectClick.
            TWIVM.ClearSearch();

        }


        #endregion
    }
}
