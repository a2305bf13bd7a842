/*
 * Converts a Visibility to a bool for one-way bindings: only Visible gives true, while Hidden and
 * Collapsed give false.
 */
using System;
using System.Windows.Data;
using System.Windows;
using ValletraCentralFx.Framework;
using System.Globalization;
using System.Windows.Controls;

namespace Welrano.RCPlugin.Venue
{
    public class VisibilityToBoolConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast expects a Visibility value.
            return ((Visibility)value == Visibility.Visible);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two-way bindings can't write back through this converter.
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        #endregion
    }
}
