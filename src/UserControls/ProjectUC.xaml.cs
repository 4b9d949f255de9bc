/*
 * Code-behind for a control whose DataContext is expected to be a ProjectTemplateListViewModel.
 * Its two click handlers set the Include flag of every work item in that project, one to true and
 * the other to false. Each WorkItemViewModel raises a change notification, so bound checkboxes
 * refresh without the list being replaced.
 */
using System.Windows;
using System.Windows.Controls;
using TFS_Admin_Tools_Front.Models;

namespace TFS_Admin_Tools_Front.UserControls
{
    /// <summary>
    /// Interaction logic for ProjectUC.xaml
    /// </summary>
    public partial class ProjectUC : UserControl
    {
        public ProjectUC()
        {
            InitializeComponent();
        }

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            // The 'as' cast gives null for any other DataContext, and then the click does nothing.
            ProjectTemplateListViewModel projectWorkItemTemplates = DataContext as ProjectTemplateListViewModel;
            if (projectWorkItemTemplates != null)
            {
                foreach (var item in projectWorkItemTemplates.WorkItemsList)
                {
                    item.Include = true;
                }
            }
        }

        private void RemoveAll_Click(object sender, RoutedEventArgs e)
        {
            ProjectTemplateListViewModel projectWorkItemTemplates = DataContext as ProjectTemplateListViewModel;
            if (projectWorkItemTemplates != null)
            {
                foreach (var item in projectWorkItemTemplates.WorkItemsList)
                {
                    item.Include = false;
                }
            }
        }
    }
}
