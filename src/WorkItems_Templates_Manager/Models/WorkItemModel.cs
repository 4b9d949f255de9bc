namespace WorkItems_Templates_Manager.Models
{
    /// <summary>
    /// One work item type of a project and whether its definition is taken.
    /// </summary>
    public class WorkItemModel
    {
        public string WorkItemName { get; set; }
        public bool Include { get; set; }

        public WorkItemModel(string workItemName, bool include)
        {
            WorkItemName = workItemName;
            Include = include;
        }
    }
}
