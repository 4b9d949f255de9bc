using System;
using System.Collections.Generic;
using System.Linq;
using Copy_WorkItems_manager.Intefaces;
using TFS_Admin_Tools_Front.Helperss;

namespace Copy_WorkItems_manager
{
    /// <summary>
    /// Reads both sides of a work item copy through the TFS REST API; each list is read below the
    /// last choice made on its side.
    /// </summary>
    public class CopyProjectsWorkItems : ICopyWorkItems
    {
        /// <summary>
        /// One server with the collection, project and work item type last chosen on it. A cloud
        /// organisation is its own one collection, named by the URL's last segment.
        /// </summary>
        private class TfsSide
        {
            private string serverUrl;
            private bool isCloud;
            private string collectionUrl;
            private string project;

            public List<string> Collections { get; private set; } = new List<string>();
            public List<string> Fields { get; private set; } = new List<string>();

            /// <summary>
            /// Returns whether the server answered; the reason of a failure is in the log.
            /// </summary>
            public bool Create(string url, bool cloud)
            {
                string server = url.TrimEnd('/');
                try
                {
                    if (cloud)
                    {
                        TfsRest.GetList(server + "/_apis/projects");
                        Collections = new List<string> { server.Split('/').Last() };
                    }
                    else
                    {
                        Collections = TfsRest.GetList(server + "/_apis/projectCollections");
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                serverUrl = server;
                isCloud = cloud;
                return true;
            }

            public List<string> Projects(string collection)
            {
                collectionUrl = isCloud ? serverUrl : serverUrl + "/" + Uri.EscapeDataString(collection);
                return TfsRest.GetList(collectionUrl + "/_apis/projects");
            }

            public List<string> WorkItems(string selectedProject)
            {
                project = selectedProject;
                return TfsRest.GetList(TfsRest.WorkItemTypes(collectionUrl, project));
            }

            public List<string> WorkItemFields(string workItemType)
            {
                Fields = TfsRest.GetList(TfsRest.WorkItemTypes(collectionUrl, project) + "/" + Uri.EscapeDataString(workItemType) + "/fields", "referenceName");
                return Fields;
            }
        }

        private readonly TfsSide source = new TfsSide();
        private readonly TfsSide target = new TfsSide();

        public List<string> SourceCollection { get { return source.Collections; } }
        public List<string> TargetCollection { get { return target.Collections; } }

        #region servers

        public bool CreateSource(string url, bool isCloud)
        {
            return source.Create(url, isCloud);
        }

        public bool CreateTarget(string url, bool isCloud)
        {
            return target.Create(url, isCloud);
        }

        #endregion

        #region lists

        public List<string> SourceCollectionSelectedProject(string collection)
        {
            return source.Projects(collection);
        }

        public List<string> TargetCollectionSelectedProject(string collection)
        {
            return target.Projects(collection);
        }

        public List<string> SourceCollectionProjectWorkItems(string project)
        {
            return source.WorkItems(project);
        }

        public List<string> TargetCollectionProjectWorkItems(string project)
        {
            return target.WorkItems(project);
        }

        public List<string> SourceCollectionProjectWorkItemFields(string workItemType)
        {
            return source.WorkItemFields(workItemType);
        }

        public List<string> TargetCollectionProjectWorkItemFields(string workItemType)
        {
            return target.WorkItemFields(workItemType);
        }

        #endregion

        public List<string> MakeGapFieldsLists(List<string> selectedSourceFields, bool isSource)
        {
            if (isSource)
            {
                return selectedSourceFields.Where(field => !target.Fields.Contains(field)).ToList();
            }
            return target.Fields.Where(field => !selectedSourceFields.Contains(field)).ToList();
        }
    }
}
