using System.Linq;
using TFS_Admin_Tools_Front.ViewModels;
using Xunit;

namespace TFS_Admin_Tools_Front.Tests
{
    /// <summary>
    /// The Copy Work Items page's jobs, driven through CopyWiVM as its handlers call it.
    /// </summary>
    [Collection("StandIns")]
    public class CopyWiVMTests
    {
        private static readonly string[] SourceBugFields =
        {
            "System.Title", "System.State", "System.AssignedTo", "Microsoft.VSTS.TCM.ReproSteps", "Microsoft.VSTS.Common.Priority"
        };

        private readonly StandIns standIns;

        public CopyWiVMTests(StandIns standIns)
        {
            this.standIns = standIns;
        }

        private CopyWiVM Checked()
        {
            var vm = new CopyWiVM { SourceTfsUrl = standIns.ServerUrl, TargetTfsUrl = standIns.ServerUrl };
            vm.CheckSource();
            vm.CheckTarget();
            return vm;
        }

        /// <summary>
        /// The combo box handlers: a listed collection, then a listed project, then a type.
        /// </summary>
        private static void ChooseSource(CopyWiVM vm)
        {
            vm.IsSourceCollectionSelected = true;
            vm.GetSourceProjectList("DefaultCollection");
            vm.IsSourceProjectSelected = true;
            vm.GetSourcetProjectWorkItemList("ProjectA");
            vm.GetSourceProjectWorkItemFieldList("Bug");
        }

        private static void ChooseTarget(CopyWiVM vm)
        {
            vm.IsTargetCollectionSelected = true;
            vm.GetTargetProjectList("TargetCollection");
            vm.IsTargetProjectSelected = true;
            vm.GetTargetProjectWorkItemList("ProjectA");
            vm.GetTargetProjectWorkItemFieldList("Bug");
        }

        [Fact]
        public void CheckListsTheCollectionsOnBothSides()
        {
            var vm = Checked();

            Assert.True(vm.IsSourceGoodUrl && vm.IsTargetGoodUrl);
            Assert.Equal(new[] { "DefaultCollection", "TargetCollection" }, vm.SourceCollectionList);
            Assert.Equal(new[] { "DefaultCollection", "TargetCollection" }, vm.TargetCollectionList);
        }

        [Fact]
        public void CheckWhereNothingListensGivesAFalseUrl()
        {
            var vm = new CopyWiVM { SourceTfsUrl = standIns.DeadUrl };
            vm.CheckSource();

            Assert.False(vm.IsSourceGoodUrl);
            Assert.Empty(vm.SourceCollectionList);
            Assert.Contains(standIns.DeadUrl + "/_apis/projectCollections", StandIns.Log());
        }

        [Fact]
        public void ChoicesListProjectsTypesAndFieldsAndTheInfosAreDoneOnlyWithBothProjects()
        {
            var vm = Checked();
            Assert.False(vm.IsTfsInfosDune);

            ChooseSource(vm);
            Assert.Equal(new[] { "ProjectA", "ProjectB" }, vm.SourceProjectList);
            Assert.Equal(new[] { "Bug", "Task" }, vm.SourceCollectionProjectWorkItemList);
            Assert.Equal(SourceBugFields, vm.SourceCollectionProjectWorkItemFieldsList);
            Assert.False(vm.IsTfsInfosDune);

            ChooseTarget(vm);
            Assert.Equal(new[] { "ProjectA" }, vm.TargetProjectList);
            Assert.Contains("Bug", vm.TargetCollectionProjectWorkItemList);
            Assert.Equal(new[] { "System.Title", "System.State", "System.AssignedTo", "Microsoft.VSTS.Common.Severity", "Custom.Customer" },
                vm.TargetCollectionProjectWorkItemFieldsList);
            Assert.True(vm.IsTfsInfosDune);
        }

        [Fact]
        public void FieldsMoveBetweenTheAvailableAndSelectedLists()
        {
            var vm = Checked();
            ChooseSource(vm);

            vm.AddSwitch("System.Title", true);
            Assert.Equal(new[] { "System.Title" }, vm.SourceCollectionProjectWorkItemFieldsSelected);
            Assert.DoesNotContain("System.Title", vm.SourceCollectionProjectWorkItemFieldsList);

            vm.SelectAllFields();
            Assert.Empty(vm.SourceCollectionProjectWorkItemFieldsList);
            Assert.Equal(SourceBugFields.OrderBy(f => f), vm.SourceCollectionProjectWorkItemFieldsSelected.OrderBy(f => f));

            vm.RemoveAllFields();
            Assert.Empty(vm.SourceCollectionProjectWorkItemFieldsSelected);
            Assert.Equal(SourceBugFields.OrderBy(f => f), vm.SourceCollectionProjectWorkItemFieldsList.OrderBy(f => f));
        }

        [Fact]
        public void StepOneShowsTheFieldGapToMapOrIgnore()
        {
            var vm = Checked();
            ChooseSource(vm);
            ChooseTarget(vm);
            vm.AddSwitch("System.Title", true);
            vm.AddSwitch("Microsoft.VSTS.TCM.ReproSteps", true);
            vm.AddSwitch("Microsoft.VSTS.Common.Priority", true);
            vm.IsCustomProject = true;

            vm.StepNumber = 1;
            Assert.Equal(new[] { "Microsoft.VSTS.TCM.ReproSteps", "Microsoft.VSTS.Common.Priority" }, vm.SourceCollectionProjectWorkItemFieldsLeft);
            Assert.Equal(new[] { "System.State", "System.AssignedTo", "Microsoft.VSTS.Common.Severity", "Custom.Customer" }, vm.TargetCollectionProjectWorkItemFieldsLeft);

            vm.SelecetMapSource = "Microsoft.VSTS.Common.Priority";
            vm.SelecetMapTarget = "Microsoft.VSTS.Common.Severity";
            vm.SetFieldMap();
            var map = Assert.Single(vm.mappinFields);
            Assert.Equal("Microsoft.VSTS.Common.Priority", map.Key);
            Assert.Equal("Microsoft.VSTS.Common.Severity", map.Value);
            Assert.Equal(new[] { "Microsoft.VSTS.TCM.ReproSteps" }, vm.SourceCollectionProjectWorkItemFieldsLeft);
            Assert.DoesNotContain("Microsoft.VSTS.Common.Severity", vm.TargetCollectionProjectWorkItemFieldsLeft);

            vm.IgnoreGapList();
            Assert.True(vm.IsNoGap);
            vm.IgnoreGapList();
            Assert.False(vm.IsNoGap);

            vm.StepNumber = 2;
            Assert.True(vm.IsStep2 && vm.IsStepBigger1);
            vm.StepNumber = 0;
            vm.StepNumber = 1;
            Assert.Empty(vm.mappinFields);
            Assert.Equal(2, vm.SourceCollectionProjectWorkItemFieldsLeft.Count);
        }

        [Fact]
        public void ACloudOrganisationIsItsOneCollection()
        {
            var vm = new CopyWiVM { IsSourceCloude = true, SourceTfsUrl = standIns.ServerUrl + "/DefaultCollection" };
            vm.CheckSource();

            Assert.True(vm.IsSourceGoodUrl);
            Assert.Equal(new[] { "DefaultCollection" }, vm.SourceCollectionList);
            vm.GetSourceProjectList(vm.SourceCollectionList[0]);
            Assert.Equal(new[] { "ProjectA", "ProjectB" }, vm.SourceProjectList);
        }
    }
}
