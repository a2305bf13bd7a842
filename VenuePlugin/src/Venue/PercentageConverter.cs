/*
 * Scales a bound number by a percentage for a WPF binding by computing value times parameter
 * divided by 100. Each input may be a double or text parsed with invariant culture; null or any
 * other type yields UnsetValue.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// 百分比转换器
    /// </summary>
    public class PercentageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return DependencyProperty.UnsetValue;
            }

            //parameter数据类型必须为double或string
            if (!typeof(double).IsAssignableFrom(parameter.GetType()) && !typeof(string).IsAssignableFrom(parameter.GetType()))
            {
                // Only a boxed double passes this check, so an int parameter such as 50 returns
                // UnsetValue, while the text "50" is parsed.
                return DependencyProperty.UnsetValue;
            }

            //value数据类型必须为double或string
            if (!typeof(double).IsAssignableFrom(value.GetType()) && !typeof(string).IsAssignableFrom(value.GetType()))
            {
                return DependencyProperty.UnsetValue;
            }

            double d_value = !(value is string)
                                ? (double)value
                                : double.Parse((string)value, NumberFormatInfo.InvariantInfo);

            double d_param = !(parameter is string)
                                ? (double)parameter
                                : double.Parse((string)parameter, NumberFormatInfo.InvariantInfo);
            // For example, value 300 and parameter "25" give 300 * 25 / 100 = 75.0. Non-numeric
            // text makes double.Parse throw FormatException.
            return d_value * d_param / 100;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
