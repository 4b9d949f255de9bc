/*
 * Wraps one project's template settings for binding: whether the project is chosen (Avaliable),
 * whether process configuration is included, the project name, its collection URL, and a list of
 * work item types that each carry an include flag. Every scalar setter raises a change
 * notification through INotifyBasic, so bound controls update. The second constructor copies a
 * ProjectTemplateListModel, and ProjectTemplateListOriginalModel builds a fresh model from the
 * current values. User edits reach the model side only through that conversion.
 */
using System.Collections.Generic;
using TFS_Admin_Tools_Front.ViewModels;
using WorkItems_Templates_Manager;
using WorkItems_Templates_Manager.Models;

namespace TFS_Admin_Tools_Front.Models
{
    public class ProjectTemplateListViewModel : INotifyBasic
    {
        private bool includeProcessConfig;
        private string projectName;
        private string collectionUrl;
        private bool avaliable;

        /// <summary>
        /// Replacing the list itself raises no notification; only the flags on its items notify.
        /// </summary>
        public List<WorkItemViewModel> WorkItemsList { get; set; }

        public bool IncludeProcessConfig
        {
            get { return includeProcessConfig; }
            set { includeProcessConfig = value;
                OnPropertyChange("IncludeProcessConfig");
            }
        }

        public string ProjectName
        {
            get { return projectName; }
            set {
                projectName = value;
                OnPropertyChange("ProjectName");
            }
        }

        public string CollectionUrl
        {
            get { return collectionUrl; }
            set { collectionUrl = value;
                OnPropertyChange("CollectionUrl");
            }
        }

        public bool Avaliable
        {
            get { return avaliable; }
            set { avaliable = value;
                OnPropertyChange("Avaliable");
            }
        }

        public ProjectTemplateListViewModel(string projectName, string collectionUrl, List<WorkItemViewModel> workItemsList, bool available = false, bool includeProcessConfig = false )
        {
            Avaliable = available;
            IncludeProcessConfig = includeProcessConfig;
            ProjectName = projectName;
            CollectionUrl = collectionUrl;
            // The list is stored as passed, not copied, so the caller and this object share it.
            WorkItemsList = workItemsList;
        }

        public ProjectTemplateListViewModel(ProjectTemplateListModel originalProjectTemplateList)
        {
            Avaliable = originalProjectTemplateList.Avaliable;
            IncludeProcessConfig = originalProjectTemplateList.IncludeProcessConfig;
            ProjectName = originalProjectTemplateList.ProjectName;
            CollectionUrl = originalProjectTemplateList.CollectionUrl;
            // Each work item model is wrapped in a new WorkItemViewModel, so checkbox changes do
            // not touch the source model.
            WorkItemsList = new List<WorkItemViewModel>();
            foreach (var item in originalProjectTemplateList.WorkItemsList)
            {
                WorkItemsList.Add(new WorkItemViewModel(item));
            }
        }

        /// <summary>
        /// Sets the Include flag on every item. An empty list leaves nothing to change, and a null
        /// list throws.
        /// </summary>
        public void AllWorkItems(bool state)
        {
            foreach (WorkItemViewModel wi in WorkItemsList)
            {
                wi.Include = state;
            }
        }

        /// <summary>
        /// Creates new WorkItemModel objects from each name and flag, so the returned model shares
        /// no item objects with this view model. The arguments are passed in the same order as the
        /// first constructor of this class.
        /// </summary>
        public ProjectTemplateListModel ProjectTemplateListOriginalModel()
        {
            List<WorkItemModel> workItemOriginModelList = new List<WorkItemModel>();
            foreach (var item in WorkItemsList)
            {
                workItemOriginModelList.Add(new WorkItemModel(item.WorkItemName, item.Include));
            }
            return new ProjectTemplateListModel(ProjectName, CollectionUrl, workItemOriginModelList, Avaliable, IncludeProcessConfig);
        }
    }
}
