/*
 * Backs the work item templates page. ConnectTfs builds a WorkItemsTemplateManager for TfsUrl and
 * fills ProjectList with one view model per project, and every later action goes through that
 * manager. Before any download, upload or copy of work items, UpdateWorkItemList converts the
 * current view models back to models and hands them to the manager, so the user's checkboxes
 * decide what is processed. Local transfers run only after CheckFolderPath has confirmed LocalPath
 * and passed it on. Copying runs only when IsTarget holds, and the manager's returned text is
 * shown through CmdOutput.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using TFS_Admin_Tools_Front.Models;
using WorkItems_Templates_Manager;


namespace TFS_Admin_Tools_Front.ViewModels
{
    public class TemplatesWIVM : INotifyBasic
    {
        public ObservableCollection<ProjectTemplateListViewModel> ProjectList { get; set; }
        public ObservableCollection<string> TemplatesList { get; set; }

        
        private string cmdOutput = "";
        public string CmdOutput
        {
            get { return cmdOutput; }
            set {
                cmdOutput = value;
                OnPropertyChange("CmdOutput");
            }
        }

        /// <summary>
        /// Null until ConnectTfs constructs it, and replaced on each later successful construction.
        /// </summary>
        private WorkItemsTemplateManager Manager { get; set; }

        public TemplatesWIVM()
        {
            ProjectList = new ObservableCollection<ProjectTemplateListViewModel>();
            TemplatesList = new ObservableCollection<string>();
        }

        private string tfsUrl;

        /// <summary>
        /// Changing the URL re-announces IsTfsUrl but does not reset it; only ConnectTfs changes
        /// that flag.
        /// </summary>
        public string TfsUrl
        {
            get { return tfsUrl; }
            set { tfsUrl = value;
                OnPropertyChange("TfsUrl");
                OnPropertyChange("IsTfsUrl");
            }
        }
        private bool isTfsUrl;
        public bool IsTfsUrl
        {
            get { return isTfsUrl; }
            set {
                isTfsUrl = value;
                OnPropertyChange("IsTfsUrl");
            }
        }

        private string target;
        public string Target
        {
            get { return target; }
            set
            {
                target = value;
                OnPropertyChange("Target");
                OnPropertyChange("IsTarget");
            }
        }


        /// <summary>
        /// Pushes the current selections to the manager before copying so the copy uses them. When
        /// IsTarget is false, nothing runs and CmdOutput keeps its old text.
        /// </summary>
        internal void CopyTemplatesToTargetTfs()
        {
            if (CheckTarget())
            {
                UpdateWorkItemList();
                CmdOutput = Manager.CopyTemplatesToTargetTFS(Target, IncludeGlobalList, IncludeWorkItems);
            }
                
        }
        public bool IncludeGlobalList { get; set; }
        public bool IncludeWorkItems { get; set; }
        /// <summary>
        /// True when Target is not the empty string and a URL has been set. A null Target counts as
        /// present, because only "" is tested.
        /// </summary>
        public bool IsTarget { get { if (Target != "" && TfsUrl != null)
                    return true;
                else
                    return false; } }

        private string localPath;

        public string LocalPath
        {
            get { return localPath; }
            set { 
                localPath = value;
                OnPropertyChange("LocalPath");
            }
        }

        private bool isLocalPath;
        public bool IsLocalPath
        {
            get { return isLocalPath; }
            set { isLocalPath = value;
                OnPropertyChange("IsLocalPath");
            }
        }

        internal void DownLoadGlobalList()
        {
            
            // Reads the field that the last CheckFolderPath call set, not a fresh check of whether
            // the folder still exists.
            if (isLocalPath)
            {
                CmdOutput = Manager.DownloadGlobalList();
            }
        }
        internal void UpLoadGlobalList()
        {
            if (isLocalPath)
            {
                CmdOutput = Manager.UploadGlobalList();
            }
        }

        /// <summary>
        /// Unlike the global list transfers, work item transfers first push the current project and
        /// work item selections.
        /// </summary>
        internal void DownLoadWorkItems()
        {
            if (isLocalPath)
            {
                UpdateWorkItemList();
                CmdOutput = Manager.DownLoadWorkItems();
            }
        }

        internal void UpLoadWorkItems()
        {
            if (isLocalPath)
            {
                UpdateWorkItemList();
                CmdOutput = Manager.UploadWorkItems();
            }
        }

        /// <summary>
        /// Builds fresh models from every project currently in ProjectList. Projects hidden by a
        /// search are not in that list, so they are not sent here.
        /// </summary>
        private void UpdateWorkItemList()
        {
            List<ProjectTemplateListModel> projectTemplateList = new List<ProjectTemplateListModel>();
            foreach (ProjectTemplateListViewModel viewModel in ProjectList)
            {
                projectTemplateList.Add(viewModel.ProjectTemplateListOriginalModel());
            }
            Manager.UpdateProjectLsit(projectTemplateList);
        }

        private string searchProject;
        public string SearchProject
        {
            get { return searchProject; }
            set
            {
                searchProject = value;
                OnPropertyChange("SearchProject");
            }
        }


        /// <summary>
        /// A failed connection is written to the debug output and sets IsTfsUrl false, so the page's
        /// actions stay off until a connection succeeds; IsTfsUrl is true only when at least one
        /// project came back.
        /// </summary>
        public void ConnectTfs()
        {
            // A null or empty URL leaves Manager and ProjectList as they were.
            if (TfsUrl != null && TfsUrl != "")
            {
                try
                {
                    // If this constructor throws, Manager and ProjectList keep their previous
                    // contents and only IsTfsUrl changes.
                    Manager = new WorkItemsTemplateManager(TfsUrl);
                    ProjectList.Clear();
                    foreach (var item in Manager.projectList)
                    {
                        ProjectList.Add(new ProjectTemplateListViewModel(item));
                    }
                    if (ProjectList.Count > 0)
                        IsTfsUrl = true;
                    else IsTfsUrl = false;
                }
                catch (Exception)
                {
                    IsTfsUrl = false;
                    Debug.WriteLine("Cant Connect to Server");
                }
            }
            else
            {
                Debug.WriteLine("Server doesnt exist");
            }
        }

        /// <summary>
        /// Shows only the projects whose name contains SearchProject; the checks made so far are
        /// handed to the manager first, so they are kept.
        /// </summary>
        internal void SerchProject()
        {
            UpdateWorkItemList();
            ProjectList.Clear();
            foreach (var item in Manager.projectList)
            {
                // Contains is an ordinal, case-sensitive match, and a null or empty search matches
                // every project. For example, "Web" matches "MyWebApp" but not "myweb".
                if (item.ProjectName.Contains(SearchProject ?? ""))
                    ProjectList.Add(new ProjectTemplateListViewModel(item));
            }
        }

        internal void ClearSearch()
        {
            // An empty search makes the rebuild list every project the manager holds.
            SearchProject = "";
            SerchProject();
        }

        /// <summary>
        /// Directory.Exists returns false for a null or empty path, so an unset LocalPath clears
        /// the manager's folder and keeps the local actions disabled.
        /// </summary>
        internal bool CheckFolderPath()
        {
            if(FolderExsist())
            {
                IsLocalPath = true;
                Manager.FolderPath = LocalPath;
            }
            else
            {
                IsLocalPath = false;
                Manager.FolderPath = "";
            }
            return IsLocalPath;
        }

        private bool FolderExsist()
        {
            return Directory.Exists(LocalPath);
        }

        /// <summary>
        /// Only projects currently shown by the search are marked.
        /// </summary>
        public void SelectAllProject(bool allSelected)
        {
            foreach (ProjectTemplateListViewModel projectTemplateList in ProjectList)
            {
                projectTemplateList.Avaliable = allSelected;
            }
        }

        /// <summary>
        /// Every work item in each shown project gets the same flag; projects hidden by a search
        /// are skipped.
        /// </summary>
        public void SelectAllWorkItems(bool allSelected)
        {
            foreach (ProjectTemplateListViewModel projectTemplateList in ProjectList)
            {
                projectTemplateList.AllWorkItems(allSelected);
            }
        }

        private bool CheckTarget()
        {
            return IsTarget;
        }
    }
}
