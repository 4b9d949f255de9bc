using System.IO;
using System.Linq;
using TFS_Admin_Tools_Front.ViewModels;
using Xunit;

namespace TFS_Admin_Tools_Front.Tests
{
    /// <summary>
    /// The Work Item Templates page's jobs, driven through TemplatesWIVM as its handlers call it.
    /// </summary>
    [Collection("StandIns")]
    public class TemplatesWIVMTests
    {
        private readonly StandIns standIns;

        public TemplatesWIVMTests(StandIns standIns)
        {
            this.standIns = standIns;
        }

        private TemplatesWIVM Connected()
        {
            var vm = new TemplatesWIVM { TfsUrl = standIns.ServerUrl + "/DefaultCollection" };
            vm.ConnectTfs();
            return vm;
        }

        private static string NewFolder(TemplatesWIVM vm)
        {
            // A unique, empty, existing folder, which CheckFolderPath must accept before anything
            // downloads.
            vm.LocalPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Assert.True(vm.CheckFolderPath());
            return vm.LocalPath;
        }

        private static void Check(TemplatesWIVM vm, string project, string workItem, bool processConfig = false)
        {
            // Single throws if the name is missing or listed twice. The project check and the work
            // item check must both be set.
            var projectItem = vm.ProjectList.Single(p => p.ProjectName == project);
            projectItem.Avaliable = true;
            projectItem.IncludeProcessConfig = processConfig;
            projectItem.WorkItemsList.Single(w => w.WorkItemName == workItem).Include = true;
        }

        private string Server(params string[] path)
        {
            // Reads the server's own file for comparison, bypassing the program.
            return File.ReadAllText(Path.Combine(new[] { standIns.Data, "DefaultCollection" }.Concat(path).ToArray()));
        }

        [Fact]
        public void ConnectListsTheProjectsWithTheirWorkItemTypes()
        {
            var vm = Connected();

            Assert.True(vm.IsTfsUrl);
            Assert.Equal(new[] { "ProjectA", "ProjectB" }, vm.ProjectList.Select(p => p.ProjectName));
            var projectA = vm.ProjectList[0];
            Assert.Equal(new[] { "Bug", "Task" }, projectA.WorkItemsList.Select(w => w.WorkItemName));
            // Nothing is checked right after connecting.
            Assert.False(projectA.Avaliable || projectA.WorkItemsList.Any(w => w.Include));
        }

        [Fact]
        public void AFailedConnectSetsIsTfsUrlFalseAndLogsTheServerError()
        {
            var vm = new TemplatesWIVM { TfsUrl = standIns.DeadUrl + "/DefaultCollection" };
            vm.ConnectTfs();

            Assert.False(vm.IsTfsUrl);
            Assert.Empty(vm.ProjectList);
            // Strips "\r" so Windows line endings still match "\n".
            Assert.Contains("Error Conect to TFS\n" + standIns.DeadUrl + "/DefaultCollection/_apis/projects", StandIns.Log().Replace("\r", ""));

            // A good URL sets IsTfsUrl back to true. An unknown collection on a live server sets
            // it to false.
            vm.TfsUrl = standIns.ServerUrl + "/DefaultCollection";
            vm.ConnectTfs();
            Assert.True(vm.IsTfsUrl);
            vm.TfsUrl = standIns.ServerUrl + "/NoSuchCollection";
            vm.ConnectTfs();
            Assert.False(vm.IsTfsUrl);
        }

        [Fact]
        public void AMissingFolderIsRefusedAndNothingIsWritten()
        {
            var vm = Connected();
            vm.LocalPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            Assert.False(vm.CheckFolderPath());
            vm.DownLoadGlobalList();
            vm.DownLoadWorkItems();

            // A refused folder means no command runs and no folder is created.
            Assert.Equal("", vm.CmdOutput);
            Assert.False(Directory.Exists(vm.LocalPath));
        }

        [Fact]
        public void GlobalListIsDownloadedAndUploadedBack()
        {
            var vm = Connected();
            string folder = NewFolder(vm);

            vm.DownLoadGlobalList();
            string file = Path.Combine(folder, "GlobalLists.xml");
            Assert.Equal(Server("GlobalLists.xml"), File.ReadAllText(file));
            Assert.Contains("witadmin exportgloballist", vm.CmdOutput);

            // Changes one value so the upload shows up in the server's copy.
            string edited = File.ReadAllText(file).Replace("ProjectA_20260802.1", "ProjectA_20260803.1");
            File.WriteAllText(file, edited);
            vm.UpLoadGlobalList();

            Assert.Contains("witadmin importgloballist", vm.CmdOutput);
            Assert.Equal(edited, Server("GlobalLists.xml"));
            Assert.Contains("Cmd Respond\nwitadmin importgloballist", StandIns.Log().Replace("\r", ""));
        }

        [Fact]
        public void CheckedWorkItemTypesAreDownloadedAndUploadedBack()
        {
            var vm = Connected();
            string folder = NewFolder(vm);
            Check(vm, "ProjectA", "Task", processConfig: true);

            vm.DownLoadWorkItems();

            // Only the checked type and the process configuration are written, and the unchecked
            // project gets no folder.
            Assert.Equal(new[] { "ProcessConfiguration.xml", "Task.xml" },
                Directory.GetFiles(Path.Combine(folder, "ProjectA")).Select(Path.GetFileName).OrderBy(f => f));
            Assert.False(Directory.Exists(Path.Combine(folder, "ProjectB")));
            string file = Path.Combine(folder, "ProjectA", "Task.xml");
            Assert.Equal(Server("ProjectA", "WorkItemTypes", "Task.xml"), File.ReadAllText(file));

            // Adds a field so the import is visible on the server.
            string edited = File.ReadAllText(file).Replace("</FIELDS>", "  <FIELD name=\"Activity\" refname=\"Microsoft.VSTS.Common.Activity\" type=\"String\" />\n    </FIELDS>");
            File.WriteAllText(file, edited);
            vm.UpLoadWorkItems();

            Assert.Contains("witadmin importwitd", vm.CmdOutput);
            Assert.Contains("witadmin importprocessconfig", vm.CmdOutput);
            Assert.Equal(edited, Server("ProjectA", "WorkItemTypes", "Task.xml"));
        }

        [Fact]
        public void AFailingCommandShowsItsErrorAndTheOthersStillRun()
        {
            var vm = Connected();
            string folder = NewFolder(vm);
            Check(vm, "ProjectA", "Bug");
            Check(vm, "ProjectB", "Issue");
            // Only ProjectA's file exists locally, so ProjectB's import fails while ProjectA's
            // still runs.
            Directory.CreateDirectory(Path.Combine(folder, "ProjectA"));
            File.WriteAllText(Path.Combine(folder, "ProjectA", "Bug.xml"), Server("ProjectA", "WorkItemTypes", "Bug.xml"));

            vm.UpLoadWorkItems();

            Assert.Contains("Error: The file was not found: " + Path.Combine(folder, "ProjectB", "Issue.xml"), vm.CmdOutput);
            Assert.Contains("The work item type definition was imported.", vm.CmdOutput);
            Assert.Contains("Error in Cmd\nwitadmin importwitd", StandIns.Log().Replace("\r", ""));
        }

        [Fact]
        public void CopyPutsTheCheckedTemplatesIntoTheTargetCollection()
        {
            var vm = Connected();
            Check(vm, "ProjectA", "Task");
            vm.IncludeGlobalList = true;
            vm.IncludeWorkItems = true;
            // The target collection lives inside the same data copy.
            string target = Path.Combine(standIns.Data, "TargetCollection");

            // With an empty target, nothing runs.
            vm.Target = "";
            vm.CopyTemplatesToTargetTfs();
            Assert.Equal("", vm.CmdOutput);

            vm.Target = standIns.ServerUrl + "/TargetCollection";
            vm.CopyTemplatesToTargetTfs();

            Assert.Equal(Server("ProjectA", "WorkItemTypes", "Task.xml"), File.ReadAllText(Path.Combine(target, "ProjectA", "WorkItemTypes", "Task.xml")));
            Assert.Equal(Server("GlobalLists.xml"), File.ReadAllText(Path.Combine(target, "GlobalLists.xml")));
            Assert.DoesNotContain("Error", vm.CmdOutput);
        }

        [Fact]
        public void SelectAllAndRemoveAllDecideWhatIsDownloaded()
        {
            var vm = Connected();
            string folder = NewFolder(vm);
            vm.SelectAllProject(true);
            vm.SelectAllWorkItems(true);

            vm.DownLoadWorkItems();
            // Everything checked gives three .xml files across both projects.
            Assert.Equal(3, Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories).Length);

            vm.SelectAllWorkItems(false);
            // A fresh folder each time so earlier files don't count.
            folder = NewFolder(vm);
            vm.DownLoadWorkItems();
            // Projects are still checked, so folders may appear, but no files.
            Assert.Empty(Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories));

            vm.SelectAllWorkItems(true);
            vm.SelectAllProject(false);
            folder = NewFolder(vm);
            vm.DownLoadWorkItems();
            // With no project checked, not even a folder is created.
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }

        [Fact]
        public void SearchNarrowsTheProjectsAndClearRestoresThemWithTheirChecks()
        {
            var vm = Connected();
            Check(vm, "ProjectB", "Issue");

            vm.SearchProject = "A";
            vm.SerchProject();
            Assert.Equal(new[] { "ProjectA" }, vm.ProjectList.Select(p => p.ProjectName));
            // A check made while filtering must survive ClearSearch, like the one made before the
            // search.
            vm.ProjectList[0].Avaliable = true;

            vm.ClearSearch();
            Assert.Equal("", vm.SearchProject);
            Assert.Equal(new[] { "ProjectA", "ProjectB" }, vm.ProjectList.Select(p => p.ProjectName));
            Assert.True(vm.ProjectList[0].Avaliable);
            Assert.True(vm.ProjectList[1].Avaliable && vm.ProjectList[1].WorkItemsList[0].Include);
        }
    }
}
