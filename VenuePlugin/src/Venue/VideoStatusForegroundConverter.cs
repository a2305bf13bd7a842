/*
 * Picks a foreground brush from an expired flag and a seconds-left count. It returns opaque red
 * while the item is expired or a countdown is running, and gray otherwise, including when either
 * bound value is still unset.
 */
using System;
using System.Windows.Media.Converters;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

using SMedia = System.Windows.Media;
using SDraw = System.Drawing;

namespace Welrano.RCPlugin.Venue
{
    public class VideoStatusForegroundConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
            {
                throw new Exception("Invalid Arguements!");
            }
            if (targetType != typeof(SMedia.Brush))
            {
                throw new InvalidOperationException("The target must be Brush!");
            }

            // Unset inputs fall back to gray instead of reaching the casts below, which would
            // throw on UnsetValue.
            if (values[0] == System.Windows.DependencyProperty.UnsetValue
                || values[1] == System.Windows.DependencyProperty.UnsetValue)
            {
                // The gray is System.Drawing's Color.Gray, copied into a WPF color through its
                // red, green and blue parts with full opacity.
                SDraw.Color read = SDraw.Color.Gray;
                return new SolidColorBrush(SMedia.Color.FromRgb(read.R, read.G, read.B));
            }
            bool isExpired = (bool)values[0];
            uint secondsLeft = (uint)values[1];

            // Zero and uint.MaxValue both mean no countdown. For example, 3600 seconds left gives
            // red, while 0 or uint.MaxValue stays gray unless the item is expired.
            if (isExpired || (secondsLeft > 0 && secondsLeft != uint.MaxValue))
            {
                return new SolidColorBrush(SMedia.Color.FromArgb(255, 209, 46, 37));
            }
            //正常情况
            SDraw.Color read1 = SDraw.Color.Gray;
            return new SolidColorBrush(SMedia.Color.FromRgb(read1.R, read1.G, read1.B));
            
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
