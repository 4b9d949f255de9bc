using System.Collections.Generic;

namespace Copy_WorkItems_manager.Intefaces
{
    /// <summary>
    /// The source and target servers of a work item copy, each read down from its collections to
    /// the fields of one work item type.
    /// </summary>
    public interface ICopyWorkItems
    {
        List<string> SourceCollection { get; }
        List<string> TargetCollection { get; }

        bool CreateSource(string url, bool isCloud);
        bool CreateTarget(string url, bool isCloud);

        List<string> SourceCollectionSelectedProject(string collection);
        List<string> TargetCollectionSelectedProject(string collection);

        List<string> SourceCollectionProjectWorkItems(string project);
        List<string> TargetCollectionProjectWorkItems(string project);

        List<string> SourceCollectionProjectWorkItemFields(string workItemType);
        List<string> TargetCollectionProjectWorkItemFields(string workItemType);

        /// <summary>
        /// True: the selected source fields the last listed target type lacks; false: that target
        /// type's fields that are not among the selected source fields.
        /// </summary>
        List<string> MakeGapFieldsLists(List<string> selectedSourceFields, bool isSource);
    }
}
