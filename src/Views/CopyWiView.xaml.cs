/*
 * Forwards the events of a two-sided work item copy page to one CopyWiVM, which is also its
 * binding context. Editing an address clears that side's checked flag, and the check buttons ask
 * the view model to verify it again. Each side's combo boxes cascade: a collection choice is
 * checked against the collection list and passed on to fetch projects, a project choice is checked
 * against the project list and passed on, and the next choice goes on to a field lookup. The step
 * buttons set StepNumber, while field list clicks feed AddSwitch, the two mapping selections and
 * SetFieldMap.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TFS_Admin_Tools_Front.ViewModels;

namespace TFS_Admin_Tools_Front.Views
{
    /// <summary>
    /// Interaction logic for CopyWiView.xaml
    /// </summary>
    public partial class CopyWiView : Page
    {
        /// <summary>
        /// One instance for the life of the page, shared by the bindings and every handler below.
        /// </summary>
        public CopyWiVM WIVM { get; set; }
        public CopyWiView()
        {
            InitializeComponent();
            WIVM = new CopyWiVM();
            DataContext = WIVM;
        }

        #region buttons

        /// <summary>
        /// Each edit of an address drops its earlier checked state until it is checked again.
        /// </summary>
        private void SourceUrl_Changed(object sender, TextChangedEventArgs e)
        {
            WIVM.IsSourceGoodUrl = false;
        }

        private void TargetUrl_Changed(object sender, TextChangedEventArgs e)
        {
            WIVM.IsTargetGoodUrl = false;
        }

        private void CheckTargetURL_Click(object sender, RoutedEventArgs e)
        {
            // Verifying runs only on this click; typing alone only clears the flag.
            WIVM.CheckTarget();
        }

        private void CheckSourceURL_Click(object sender, RoutedEventArgs e)
        {
            WIVM.CheckSource();
        }

        /// <summary>
        /// SelectedItem is null when the selection is cleared, for example when the bound list is
        /// replaced; a null selection is in no list, so it resets the flag, here and in the other
        /// combo box handlers below.
        /// </summary>
        private void GetProjectSourceList(object sender, SelectionChangedEventArgs e)
        {
            // The cast assumes this handler is attached only to a ComboBox; any other sender
            // throws InvalidCastException.
            var co = (ComboBox)sender;
            var s = co.SelectedItem?.ToString();
            // For example, with collections "A" and "B", choosing "A" sets the flag and asks for
            // the projects of "A". A cleared selection gives null, which fails the check and
            // clears the flag without a lookup.
            if (WIVM.SourceCollectionList.Contains(s))
            {
                WIVM.IsSourceCollectionSelected = true;
                WIVM.GetSourceProjectList(s);
            }
            else
                WIVM.IsSourceCollectionSelected = false;
        }

        private void GetProjectTargetList(object sender, SelectionChangedEventArgs e)
        {
            var co = (ComboBox)sender;
            var s = co.SelectedItem?.ToString();
            // This is the target-side copy of the source check above, run against
            // TargetCollectionList.
            if (WIVM.TargetCollectionList.Contains(s))
            {
                WIVM.IsTargetCollectionSelected = true;
                WIVM.GetTargetProjectList(s);
            }
            else
                WIVM.IsTargetCollectionSelected = false;
         }

        private void GetProjectSourceWorkItemsList(object sender, SelectionChangedEventArgs e)
        {
            var co = (ComboBox)sender;
            var s = co.SelectedItem?.ToString();
            // One level down, the project choice is checked against the project list that the
            // collection step filled, and only a listed project is passed on.
            if (WIVM.SourceProjectList.Contains(s))
            {
                WIVM.IsSourceProjectSelected = true;
                WIVM.GetSourcetProjectWorkItemList(s);
            }
            else
                WIVM.IsSourceProjectSelected = false;
        }

        private void GetProjectTargetWorkItemsList(object sender, SelectionChangedEventArgs e)
        {
            var co = (ComboBox)sender;
            var s = co.SelectedItem?.ToString();
            if (WIVM.TargetProjectList.Contains(s))
            {
                WIVM.IsTargetProjectSelected = true;
                WIVM.GetTargetProjectWorkItemList(s);
            }
            else
                WIVM.IsTargetProjectSelected = false;
         }

        /// <summary>
        /// No membership check here, unlike the collection and project handlers; the chosen type
        /// name goes straight to the field lookup, and a cleared selection does nothing.
        /// </summary>
        private void GetProjectSourceWorkItemFieldsList(object sender, SelectionChangedEventArgs e)
        {
            var co = (ComboBox)sender;
            if (co.SelectedItem == null)
                return;
            var s = co.SelectedItem.ToString();
            // The selected item's text is passed on as it is.
            WIVM.GetSourceProjectWorkItemFieldList(s);
        }
         
        private void GetProjectTargetWorkItemFieldsList(object sender, SelectionChangedEventArgs e)
        {
            var co = (ComboBox)sender;
            if (co.SelectedItem == null)
                return;
            var s = co.SelectedItem.ToString();
            // The target-side lookup works the same way, with its own list and method.
            WIVM.GetTargetProjectWorkItemFieldList(s);
        }

        //new project
        private void NewProject_Click(object sender, RoutedEventArgs e)
        {
            
        }

        //Load project
        private void LoadProject_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void SaveProject_Click(object sender, RoutedEventArgs e)
        {

        }

        private void DefineQuery_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CheckValidate_Click(object sender, RoutedEventArgs e)
        {

        }

        private void RunCopy_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Step0_Click(object sender, RoutedEventArgs e)
        {
            // The three step buttons set StepNumber to 0, 1 or 2 directly, with no check that
            // earlier steps are done.
            WIVM.StepNumber = 0;
        }

        private void Step1_Click(object sender, RoutedEventArgs e)
        {
            WIVM.StepNumber = 1;
        }

        private void Step2_click(object sender, RoutedEventArgs e)
        {
            WIVM.StepNumber = 2;
        }

        private void SelectField_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var ls = (ListBox)sender;
            // A double-click on an empty part of the list leaves no selection, so nothing is
            // added.
            if (ls.SelectedItem == null)
                return;
            // The side is chosen by control name: the list named "SourceFields" passes true, and
            // any other ListBox wired to this handler passes false.
            if (ls.Name == "SourceFields")
                WIVM.AddSwitch(ls.SelectedItem.ToString(), true);
            else
                WIVM.AddSwitch(ls.SelectedItem.ToString(), false);
        }

        private void ClearStep_Click(object sender, RoutedEventArgs e)
        {

        }

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            // The select-all and remove-all buttons each make a single view model call.
            WIVM.SelectAllFields();            
        }

        private void RemoveAll_Click(object sender, RoutedEventArgs e)
        {
            WIVM.RemoveAllFields();
        }

        private void SelectMapSource(object sender, MouseButtonEventArgs e)
        {
            var ls = (ListBox)sender;
            if (ls.SelectedItem == null)
                return;
            // Only the clicked name is stored here; mapping happens later, when AddFieldMap_Click
            // calls SetFieldMap.
            WIVM.SelecetMapSource = ls.SelectedItem.ToString();
        }

        private void SelectMapTarget(object sender, MouseButtonEventArgs e)
        {
            var ls = (ListBox)sender;
            if (ls.SelectedItem == null)
                return;
            // This is the target half of the pair that SetFieldMap receives through the view
            // model.
            WIVM.SelecetMapTarget = ls.SelectedItem.ToString();
        }

        private void AddFieldMap_Click(object sender, RoutedEventArgs e)
        {
            WIVM.SetFieldMap();
        }

        private void StartCustomProject_Click(object sender, RoutedEventArgs e)
        {
            // The start and cancel buttons both flip the same IsCustomProject flag, true here and
            // false in CancleCustom_Click.
            WIVM.IsCustomProject = true;
        }

        private void Cancle_Click(object sender, RoutedEventArgs e)
        {

        }

        private void IgnoreGapFields_Click(object sender, RoutedEventArgs e)
        {
            // With no gap fields left, neither the view model nor the button label changes.
            if (WIVM.SourceCollectionProjectWorkItemFieldsLeft.Count != 0)
            {
                WIVM.IgnoreGapList();
                var but = (Button)sender;
                // The label flips by reading its own text. From "Ignore", a click calls
                // IgnoreGapList and shows "UnIgnore", and the next click shows "Ignore". Any other
                // starting text becomes "Ignore" on the first click, and a null Content throws.
                if (but.Content.ToString() == "Ignore")
                    but.Content = "UnIgnore";
                else
                    but.Content = "Ignore";

            }
        }

        private void CancleCustom_Click(object sender, RoutedEventArgs e)
        {
            WIVM.IsCustomProject = false;
        }

        private void AddWorkItemType_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion
    }
}
