/*
 * Base for view models: OnPropertyChange raises PropertyChanged with the name it is given, so
 * bound WPF controls re-read that property.
 */
using System.ComponentModel;

namespace TFS_Admin_Tools_Front.ViewModels
{
    public class INotifyBasic : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
