/*
 * Adds two integers for a WPF binding. The bound value and the converter parameter may each be an
 * int or text parsed with invariant culture, and their sum is returned; null or any other type
 * yields UnsetValue.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// 加法转换器，用于Binding Int数据
    /// </summary>
    public class AddIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // IsAssignableFrom against int matches only a boxed int, so a long, short or double
            // value returns UnsetValue here.
            if (!typeof(int).IsAssignableFrom(value.GetType()) && !typeof(string).IsAssignableFrom(value.GetType()))
            {
                return DependencyProperty.UnsetValue;
            }

            if (!typeof(int).IsAssignableFrom(parameter.GetType()) && !typeof(string).IsAssignableFrom(parameter.GetType()))
            {
                return DependencyProperty.UnsetValue;
            }

            //value数据类型必须为int或string
            int v_value = !(value is string)
                            ? (int)value
                            : int.Parse((string)value, NumberFormatInfo.InvariantInfo);

            //parameter数据类型必须为int或string
            int v_param = !(parameter is string)
                            ? (int)parameter
                            : int.Parse((string)parameter, NumberFormatInfo.InvariantInfo);
            // For example, value "5" and parameter 3 give 8. Text that is not a whole number makes
            // int.Parse throw FormatException.
            return v_value + v_param;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
