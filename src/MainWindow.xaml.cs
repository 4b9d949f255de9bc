/*
 * A navigation page that makes one MainPageVM its binding context and sends menu clicks to other
 * pages in the hosting navigation frame. Each click that navigates builds a new page, and that
 * page creates its own view model, so a page opened from here starts with fresh state.
 */
using System.Windows;
using System.Windows.Controls;
using TFS_Admin_Tools_Front.ViewModels;
using TFS_Admin_Tools_Front.Views;

namespace TFS_Admin_Tools_Front
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Page
    {
        /// <summary>
        /// Public so code holding the page can reach the same view model instance that the bindings
        /// use.
        /// </summary>
        public MainPageVM MPVM;

        public MainWindow()
        {
            InitializeComponent();
            MPVM = new MainPageVM();
            // The context is set after InitializeComponent, and the XAML bindings then resolve
            // against MPVM.
            DataContext = MPVM;
       }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {

        }

        private void WorkIT_Click(object sender, RoutedEventArgs e)
        {
            // An empty collection address is passed, and TemplateWiView's constructor does not read it.
            NavigationService.Navigate(new TemplateWiView(""));
        }

        /// <summary>
        /// NavigationService is null unless the page is hosted by a navigation window or frame.
        /// </summary>
        private void CopyWI_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new CopyWiView());
        }

        private void CopyC_Click(object sender, RoutedEventArgs e)
        {

        }

        private void PermissionM_Click(object sender, RoutedEventArgs e)
        {

        }

        private void ChangeWIV_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CodeM_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
