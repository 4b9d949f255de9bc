/*
 * Turns a boolean into WPF visibility for bindings, inverted: false shows the element and true
 * collapses it. Converting back gives false for Visible and true for every other visibility,
 * Hidden included.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace TFS_Admin_Tools_Front.Converter
{
    public class Bool2VisabilityNotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value throws here, because the cast unboxes directly.
            bool state = (bool)value;
            if (state == false)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility state = (Visibility)value;
            if (state == Visibility.Visible)
                return false;
            else
                return true;
        }
    }
}
