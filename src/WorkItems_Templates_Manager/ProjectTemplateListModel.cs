using System.Collections.Generic;
using WorkItems_Templates_Manager.Models;

namespace WorkItems_Templates_Manager
{
    /// <summary>
    /// One project of a collection with its work item types and what of it is taken.
    /// </summary>
    public class ProjectTemplateListModel
    {
        public string ProjectName { get; set; }
        public string CollectionUrl { get; set; }
        public List<WorkItemModel> WorkItemsList { get; set; }
        public bool Avaliable { get; set; }
        public bool IncludeProcessConfig { get; set; }

        public ProjectTemplateListModel(string projectName, string collectionUrl, List<WorkItemModel> workItemsList, bool avaliable = false, bool includeProcessConfig = false)
        {
            ProjectName = projectName;
            CollectionUrl = collectionUrl;
            WorkItemsList = workItemsList;
            Avaliable = avaliable;
            IncludeProcessConfig = includeProcessConfig;
        }
    }
}
