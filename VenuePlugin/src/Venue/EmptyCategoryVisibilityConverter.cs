/*
 * Combines a flag and a Visibility into a Visibility. The result is Visible only when the second
 * value is not Visible and the first is false; otherwise it is Collapsed.
 */
using System;
using System.Windows.Media.Converters;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace Welrano.RCPlugin.Venue
{
    public class EmptyCategoryVisibilityConverter : IMultiValueConverter
    {

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both values are cast directly, so values[0] must be a bool and values[1] a
            // Visibility. UnsetValue or any other type throws InvalidCastException.
            bool isUpperFolderView = (bool)values[0];
            Visibility searchingResultVisibility = (Visibility)values[1];
            if (searchingResultVisibility == Visibility.Visible)
            {
                return Visibility.Collapsed;
            }
            return isUpperFolderView ? Visibility.Collapsed : Visibility.Visible;
        }

        public object[] ConvertBack(object values, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
