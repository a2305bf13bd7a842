/*
 * Returns Visible only when the first bound value is Visible and the second is true, and Collapsed
 * for every other combination. With the names used here, that means showing an element during a
 * search whose result is empty.
 */
using System;
using System.Windows.Media.Converters;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace Welrano.RCPlugin.Venue
{
    public class NoSearchResultVisiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two values and a Visibility target are required; any other call throws
            // instead of returning a fallback.
            if (values.Length != 2)
            {
                throw new Exception("Invalid Arguements!");
            }
            if (targetType != typeof(Visibility))
            {
                throw new InvalidOperationException("The target must be Visibility!");
            }

            // Hidden and Collapsed both count as not searching, since only Visible is compared.
            bool isSearching = Visibility.Visible == (Visibility)values[0];
            bool isSearchResultEmpty = (bool)values[1];

            if (isSearching)
            {
                if (isSearchResultEmpty)
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
        }
        public object[] ConvertBack(object values, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
