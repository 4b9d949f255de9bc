/*
 * Holds one work item type's name and whether it is included. Both setters raise change
 * notifications, so a checkbox bound to Include updates when code sets the flag.
 */
using TFS_Admin_Tools_Front.ViewModels;

namespace TFS_Admin_Tools_Front.Models
{
    public class WorkItemViewModel : INotifyBasic
    {
        private string workItemName;
        private bool include;

        public string WorkItemName
        {
            get { return workItemName; }
            set { workItemName = value;
                OnPropertyChange("WorkItemName");
            }
        }

        public bool Include
        {
            get { return include; }
            set { include = value;
                OnPropertyChange("Include");
            }
        }

        /// <summary>
        /// A type built from a name alone starts out excluded.
        /// </summary>
        public WorkItemViewModel(string witName)
        {
            WorkItemName = witName;
            Include = false;
        }


        /// <summary>
        /// Copies both values, so later edits here leave the model unchanged.
        /// </summary>
        public WorkItemViewModel(WorkItems_Templates_Manager.Models.WorkItemModel originalWorkItemModel)
        {
            WorkItemName = originalWorkItemModel.WorkItemName;
            Include = originalWorkItemModel.Include;
            
        }


    }
}
