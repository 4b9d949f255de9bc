/*
 * Drives a stepped page that copies work items from a source server to a target server, where each
 * side is reached by URL and marked as cloud or not. Checking a URL fills its collection list, and
 * each later selection fills the next list down: projects, then work item types, then fields. All
 * of these queries go through one ICopyWorkItems instance. Source fields move between an available
 * list and a selected list. Setting StepNumber to 1 computes the fields left unmatched on each
 * side, and the user pairs these into mappinFields.
 */
using Copy_WorkItems_manager;
using Copy_WorkItems_manager.Intefaces;
using Microsoft.TeamFoundation.TestManagement.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TFS_Admin_Tools_Front.ViewModels
{
    public class CopyWiVM : INotifyBasic
    {
        /// <summary>
        /// Created once in the constructor. CheckSource and CheckTarget set up its connections, and
        /// the Get...List methods then query it by name alone.
        /// </summary>
        private ICopyWorkItems CopyManager;

        public ObservableCollection<string> SourceCollectionList { get; set; }
        public ObservableCollection<string> SourceProjectList { get; set; }
        public ObservableCollection<string> SourceCollectionProjectWorkItemList { get; set; }
        public ObservableCollection<string> SourceCollectionProjectWorkItemFieldsList { get; set; }
        /// <summary>
        /// Source fields chosen for copying; AddSwitch moves names between this list and
        /// SourceCollectionProjectWorkItemFieldsList.
        /// </summary>
        public ObservableCollection<string> SourceCollectionProjectWorkItemFieldsSelected { get; set; }
        /// <summary>
        /// Source fields with no target counterpart after CheckFieldsGap; SetFieldMap removes each
        /// name once it is paired.
        /// </summary>
        public ObservableCollection<string> SourceCollectionProjectWorkItemFieldsLeft { get; set; }


        public ObservableCollection<string> TargetCollectionList { get; set; }
        public ObservableCollection<string> TargetProjectList { get; set; }
        public ObservableCollection<string> TargetCollectionProjectWorkItemList { get; set; }
        public ObservableCollection<string> TargetCollectionProjectWorkItemFieldsList { get; set; }
        /// <summary>
        /// Target fields with no source counterpart after CheckFieldsGap; SetFieldMap removes each
        /// name once it is paired.
        /// </summary>
        public ObservableCollection<string> TargetCollectionProjectWorkItemFieldsLeft { get; set; }

        /// <summary>
        /// Source-to-target field pairs added by SetFieldMap, cleared each time step 1 is entered.
        /// </summary>
        public ObservableCollection<KeyValuePair> mappinFields { get; set; }

        /// <summary>
        /// Readiness of the connection step. Both URLs must have connected, each side needs either
        /// cloud mode or a chosen collection, and both projects must be chosen. For example, a
        /// cloud source with a project and an on-premises target with a collection but no project
        /// still gives false.
        /// </summary>
        public bool IsTfsInfosDune { get => 
                IsSourceGoodUrl && IsTargetGoodUrl 
                && (IsSourceCloude || IsSourceCollectionSelected) 
                && (IsTargetCloude ||IsTargetCollectionSelected)  
                && IsSourceProjectSelected && IsTargetProjectSelected ; }

        private bool isSourceGoodUrl;
        /// <summary>
        /// Set by CheckSource; it also re-announces IsTfsInfosDune, which reads this flag.
        /// </summary>
        public bool IsSourceGoodUrl
        {
            get { return isSourceGoodUrl; }
            set {
                isSourceGoodUrl = value;
                OnPropertyChange("IsSourceGoodUrl");
                OnPropertyChange("IsTfsInfosDune");
            }
        }
        private bool isTargetGoodUrl;
        public bool IsTargetGoodUrl
        {
            get { return isTargetGoodUrl; }
            set { 
                isTargetGoodUrl = value;
                OnPropertyChange("IsTargetGoodUrl");
                OnPropertyChange("IsTfsInfosDune");
            }
        }

        private string sourceTfsUrl;
        public string SourceTfsUrl
        {
            get { return sourceTfsUrl; }
            set { 
                sourceTfsUrl = value;
                OnPropertyChange("SourceTfsUrl");
            }
        }

        private string targetTfsUrl;
        public string TargetTfsUrl
        {
            get { return targetTfsUrl; }
            set { targetTfsUrl = value;
                OnPropertyChange("TargetTfsUrl"); }
        }

        /// <summary>
        /// Raises only IsTfsInfosDune, the value derived from this flag.
        /// </summary>
        private bool isSourceCollectionSelected;
        public bool IsSourceCollectionSelected
        {
            get { return isSourceCollectionSelected; }
            set
            {
                isSourceCollectionSelected = value;
                OnPropertyChange("IsTfsInfosDune");
            }
        }

        private bool isTargetCollectionSelected;
        public bool IsTargetCollectionSelected 
        {
            get { return isTargetCollectionSelected; }
            set
            { isTargetCollectionSelected = value;
                OnPropertyChange("IsTfsInfosDune");
            }
        }

        private bool isSourceProjectSelected;
        public bool IsSourceProjectSelected
        {
            get { return isSourceProjectSelected; }
            set
            {
                isSourceProjectSelected = value;
                OnPropertyChange("IsTfsInfosDune");
            }
        }

        private bool isTargetProjectSelected;

        public bool IsTargetProjectSelected
        {
            get { return isTargetProjectSelected; }
            set { 
                isTargetProjectSelected = value;
                OnPropertyChange("IsTfsInfosDune");
            }
        }



        /// <summary>
        /// Passed to CreateSource as the cloud flag, and it takes the place of a chosen collection
        /// in IsTfsInfosDune.
        /// </summary>
        private bool isSourceCloude;
        public bool IsSourceCloude
        {
            get { return isSourceCloude; }
            set
            {
                isSourceCloude = value;
                OnPropertyChange("IsSourceCloude");
                OnPropertyChange("IsTfsInfosDune");
            }
        }

        private bool isTargetCloude;
        public bool IsTargetCloude
        {
            get { return isTargetCloude; }
            set { 
                isTargetCloude = value;
                OnPropertyChange("IsTargetCloude");
                OnPropertyChange("IsTfsInfosDune");
            }
        }

        /// <summary>
        /// True when no unmatched fields need resolving, or when the user chose to ignore them
        /// through IgnoreGapList.
        /// </summary>
        private bool isNoGap;
        public bool IsNoGap
        {
            get { return isNoGap; }
            set { isNoGap = value;
                OnPropertyChange("IsNoGap");
            }
        }

        private bool isCustomProject;

        public bool IsCustomProject
        {
            get { return isCustomProject; }
            set { isCustomProject = value;
                OnPropertyChange("IsCustomProject");
                OnPropertyChange("ISNotCustom"); }
        }
        /// <summary>
        /// The inverse of IsCustomProject. It is announced by that property's setter, since it has
        /// no setter of its own.
        /// </summary>
        public bool ISNotCustom
        {
            get { return !isCustomProject; }
        }

        private int stepNumber;

        /// <summary>
        /// Entering step 1 first recomputes the field gaps, which clears earlier mappings, and then
        /// all step flags are re-announced; other steps only re-announce. Setting 1 again while
        /// already on step 1 recomputes as well and discards the pairs made so far.
        /// </summary>
        public int StepNumber
        {
            get { return stepNumber; }
            set { stepNumber = value;
                if(stepNumber == 1)
                    CheckFieldsGap();
                StepPropChange();
            
            }
        }

        /// <summary>
        /// All five flags are raised on every change because each one reads StepNumber; StepNumber
        /// itself is not announced.
        /// </summary>
        private void StepPropChange()
        {
            OnPropertyChange("IsStep0");
            OnPropertyChange("IsStep1");
            OnPropertyChange("IsStep2");
            OnPropertyChange("IsStepBigger0");
            OnPropertyChange("IsStepBigger1");
        }

        public bool IsStep0 { get { return StepNumber == 0 ; } }

        public bool IsStep1 { get { return StepNumber == 1 ; } }

        public bool IsStep2 { get { return StepNumber == 2; } }
        public bool IsStepBigger0 { get { return StepNumber > 0 ; } }
        public bool IsStepBigger1 { get { return StepNumber > 1; } }

        /// <summary>
        /// While unmatched source fields remain, each call toggles IsNoGap, so a second call undoes
        /// the first. With none left, it forces IsNoGap to true.
        /// </summary>
        internal void IgnoreGapList()
        {
            if (SourceCollectionProjectWorkItemFieldsLeft.Count != 0)
            {
                IsNoGap = !IsNoGap;
            }
            else
                IsNoGap = true;
        }


        /// <summary>
        /// Every collection is created here; this class only clears and refills them afterwards, so
        /// bindings can attach once. Both URLs start at the same default server address.
        /// </summary>
        public CopyWiVM ()
        {
            mappinFields = new ObservableCollection<KeyValuePair>();
            CopyManager = new CopyProjectsWorkItems();
            SourceCollectionList = new ObservableCollection<string>();
            SourceProjectList = new ObservableCollection<string>();
            SourceCollectionProjectWorkItemList = new ObservableCollection<string>();
            SourceCollectionProjectWorkItemFieldsList = new ObservableCollection<string>();
            SourceCollectionProjectWorkItemFieldsLeft = new ObservableCollection<string>();
            SourceCollectionProjectWorkItemFieldsSelected = new ObservableCollection<string>();

            TargetCollectionList = new ObservableCollection<string>();
            TargetProjectList = new ObservableCollection<string>();
            TargetCollectionProjectWorkItemList = new ObservableCollection<string>();
            TargetCollectionProjectWorkItemFieldsList = new ObservableCollection<string>();
            TargetCollectionProjectWorkItemFieldsLeft = new ObservableCollection<string>();
            SourceTfsUrl = "http://tfs-server.example:8080/tfs";
            TargetTfsUrl = "http://tfs-server.example:8080/tfs";
        }

        private string selecetMapSource;
        public string SelecetMapSource
        {
            get { return selecetMapSource; }
            set {
                selecetMapSource = value;
                OnPropertyChange("SelecetMapSource");
            }
        }

        private string selecetMapTarget;
        public string SelecetMapTarget
        {
            get { return selecetMapTarget; }
            set { 
                selecetMapTarget = value;
                OnPropertyChange("SelecetMapTarget");
            }
        }

        /// <summary>
        /// Connects the source through CopyManager with the current cloud flag, and on success
        /// refills the collection list from it. On failure the old collection list stays as it was
        /// and only IsSourceGoodUrl changes.
        /// </summary>
        public void CheckSource()
        {
            if (CopyManager.CreateSource(SourceTfsUrl, IsSourceCloude))
            {
                IsSourceGoodUrl = true;
                SourceCollectionList.Clear();
                foreach (string coll in CopyManager.SourceCollection)
                {
                    SourceCollectionList.Add(coll);
                }
                // A source reporting no collections is treated as having no field gap.
                if (SourceCollectionList.Count == 0)
                    IsNoGap = true;
            }
            else
            {
                IsSourceGoodUrl = false;
            } 
        }

        /// <summary>
        /// Works like CheckSource for the target side, but it never touches IsNoGap.
        /// </summary>
        public void CheckTarget()
        {
            if (CopyManager.CreateTarget(TargetTfsUrl, IsTargetCloude))
            {
                IsTargetGoodUrl = true;
                TargetCollectionList.Clear();
                foreach (string coll in CopyManager.TargetCollection)
                {
                    TargetCollectionList.Add(coll);
                }
            }
            else
            {
                IsTargetGoodUrl = false;
            }
        }

        /// <summary>
        /// Always moves the item at index 0, because AddSwitch removes it from the selected list;
        /// the loop ends once that list is empty.
        /// </summary>
        internal void RemoveAllFields()
        {
            while (SourceCollectionProjectWorkItemFieldsSelected.Count > 0)
            {
                AddSwitch(SourceCollectionProjectWorkItemFieldsSelected[0], false);
            }
        }

        /// <summary>
        /// Always moves the first available field, because AddSwitch removes it, until none remain.
        /// </summary>
        internal void SelectAllFields()
        {
            while(SourceCollectionProjectWorkItemFieldsList.Count>0)
            {
                AddSwitch(SourceCollectionProjectWorkItemFieldsList[0], true);
            }
        }

        /// <summary>
        /// The moved name is appended at the end of the other list, so moving it back does not
        /// restore its first position. If the name is not in the list it comes from, Remove returns
        /// false and the name is still added.
        /// </summary>
        internal void AddSwitch(string fieldName, bool isSelect)
        {
            if (isSelect)
            {
                SourceCollectionProjectWorkItemFieldsList.Remove(fieldName);
                SourceCollectionProjectWorkItemFieldsSelected.Add(fieldName);
            }
                
            else
            {
                SourceCollectionProjectWorkItemFieldsSelected.Remove(fieldName);
                SourceCollectionProjectWorkItemFieldsList.Add(fieldName);
            }
                
        }

        /// <summary>
        /// The list is cleared first, so an empty selection leaves it empty without a query. A null
        /// selection passes the check and is handed on to the manager.
        /// </summary>
        public void GetSourceProjectList(string selectedCollection)
        {
            SourceProjectList.Clear();
            if (selectedCollection != "")
            {
                foreach (string project in CopyManager.SourceCollectionSelectedProject(selectedCollection))
                {
                    SourceProjectList.Add(project);
                }
            }      
        }

        /// <summary>
        /// Same as the source version: clear, then query only for a non-empty selection.
        /// </summary>
        public void GetTargetProjectList(string selectedCollection)
        {
            TargetProjectList.Clear();
            if (selectedCollection != "")
            {
                foreach (string project in CopyManager.TargetCollectionSelectedProject(selectedCollection))
                {
                    TargetProjectList.Add(project);
                }
            }
        }

        /// <summary>
        /// Only the project name is passed; the collection chosen earlier is not part of this call.
        /// </summary>
        public void GetSourcetProjectWorkItemList(string selectedProject)
        {
            SourceCollectionProjectWorkItemList.Clear();
            if (selectedProject != "")
            {
                foreach (string workItem in CopyManager.SourceCollectionProjectWorkItems(selectedProject))
                {
                    SourceCollectionProjectWorkItemList.Add(workItem);
                }
            }
        }

        public void GetTargetProjectWorkItemList(string selectedProject)
        {
            TargetCollectionProjectWorkItemList.Clear();
            if (selectedProject != "")
            {
                foreach (string workItem in CopyManager.TargetCollectionProjectWorkItems(selectedProject))
                {
                    TargetCollectionProjectWorkItemList.Add(workItem);
                }
            }
        }

        /// <summary>
        /// Fields are requested by work item type name alone, and the available list is rebuilt
        /// from scratch, which drops any earlier moves into it.
        /// </summary>
        public void GetSourceProjectWorkItemFieldList(string selectedWorkItem)
        {
            SourceCollectionProjectWorkItemFieldsList.Clear();
            if (selectedWorkItem != "")
            {
                foreach (string field in CopyManager.SourceCollectionProjectWorkItemFields(selectedWorkItem))
                {
                    SourceCollectionProjectWorkItemFieldsList.Add(field);
                }
            }
        }

        public void GetTargetProjectWorkItemFieldList(string selectedWorkItem)
        {
            TargetCollectionProjectWorkItemFieldsList.Clear();
            if (selectedWorkItem != "")
            {
                foreach (string field in CopyManager.TargetCollectionProjectWorkItemFields(selectedWorkItem))
                {
                    TargetCollectionProjectWorkItemFieldsList.Add(field);
                }
            }
        }
        /// <summary>
        /// Records the selected source and target fields as a pair and removes both from their
        /// unmatched lists. The pair is added even when either selection is null or already paired,
        /// because nothing here checks for those cases.
        /// </summary>
        public void SetFieldMap()
        {
            mappinFields.Add(new KeyValuePair(SelecetMapSource, SelecetMapTarget));
            SourceCollectionProjectWorkItemFieldsLeft.Remove(SelecetMapSource);
            TargetCollectionProjectWorkItemFieldsLeft.Remove(SelecetMapTarget);
        }

        /// <summary>
        /// Runs on entering step 1. It drops all mappings, then asks the manager twice with the
        /// same selected source fields: once with true for the source side and once with false for
        /// the target side. Each unmatched list is filled from the matching answer.
        /// </summary>
        private void CheckFieldsGap()
        {
            

            mappinFields.Clear();
            SourceCollectionProjectWorkItemFieldsLeft.Clear();
            foreach (string field in CopyManager.MakeGapFieldsLists(SourceCollectionProjectWorkItemFieldsSelected.ToList(), true))
            {
                SourceCollectionProjectWorkItemFieldsLeft.Add(field);
            }

            TargetCollectionProjectWorkItemFieldsLeft.Clear();
            foreach (string field in CopyManager.MakeGapFieldsLists(SourceCollectionProjectWorkItemFieldsSelected.ToList(), false))
            {
                TargetCollectionProjectWorkItemFieldsLeft.Add(field);
            }
        }
        public void AddWorkItemToCopy()
        {

        }

        public void RunProject()
        {
        }
    }
}
