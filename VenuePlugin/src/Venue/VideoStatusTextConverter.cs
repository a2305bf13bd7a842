/*
 * Builds a status line from four bound values by looking up a format string in StringResources and
 * filling in numbers or a date. The checks run in a fixed order and the first match wins: expired,
 * then a running countdown, then a set expiry time, then a limited viewing-hours count. If none
 * matches, the result is an empty string, and any unset input also yields an empty string.
 */
using System;
using System.Text;
using System.Windows.Media.Converters;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace Welrano.RCPlugin.Venue
{
    public class VideoStatusTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 4)
            {
                throw new Exception("Invalid Arguements!");
            }
            if (targetType != typeof(string))
            {
                throw new InvalidOperationException("The target must be string!");
            }
            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue
                || values[2] == DependencyProperty.UnsetValue || values[3] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }
            // The values must arrive in this order as DateTime, int, bool and uint; any other type
            // throws InvalidCastException.
            DateTime expiredTime = (DateTime)values[0];
            int viewingHours = (int)values[1];
            bool isExpired = (bool)values[2];
            uint secondsLeft = (uint)values[3];
            //若电影已超过观看时限
            if (isExpired)
            {
                return string.Format(StringResources.GetString("ControlPanelView.msgExpiredMovieRental"), expiredTime);
            }
            //观看过程中
            if (secondsLeft > 0 && secondsLeft != uint.MaxValue)
            {
                // Zero and uint.MaxValue mean no countdown and fall through to the checks below.
                // Otherwise the largest nonzero unit picks the key, using the singular key when
                // that unit equals one. For example, 90061 seconds is 1 day, 1 hour, 1 minute and
                // 1 second, so it uses Library.ReadyToWatchDay1 with 1 and 1. Likewise, 3700
                // seconds uses Library.ReadyToWatchHour1 with 1 hour and 1 minute.
                TimeSpan span = TimeSpan.FromSeconds(secondsLeft);
                if (span.Days == 1)
                {
                    return string.Format(StringResources.GetString("Library.ReadyToWatchDay1"), span.Days, span.Hours);
                }
                else if (span.Days > 1)
                {
                    return string.Format(StringResources.GetString("Library.ReadyToWatchDays"), span.Days, span.Hours);
                }
                else if (span.Hours == 1)
                {
                    return string.Format(StringResources.GetString("Library.ReadyToWatchHour1"), span.Hours, span.Minutes);
                }
                else if (span.Hours > 1)
                {
                    return string.Format(StringResources.GetString("Library.ReadyToWatchHours"), span.Hours, span.Minutes);                
                }
                else if (span.Minutes == 1)
                {
                    return string.Format(StringResources.GetString("Library.ReadyToWatchMinute1"), span.Minutes, span.Seconds);
                }
                else if (span.Minutes > 1)
                {
                    return string.Format(StringResources.GetString("Library.ReadyToWatchMinutes"), span.Minutes, span.Seconds);
                }
                else
                {
                    // Under a minute only the seconds are passed, so 45 seconds left fills in 45.
                    return string.Format(StringResources.GetString("Library.ReadyToWatchSeconds"), span.Seconds);
                }
            }
            //最后一次观看
            if (expiredTime != DateTime.MaxValue)
            {
                // DateTime.MaxValue here and int.MaxValue below mark no limit. Only a value other
                // than its marker produces that message.
                return string.Format(StringResources.GetString("ControlPanelView.msgAlmostExpiredMovieRental"), expiredTime);
            }
            //若剩余观看次数不足
            if (viewingHours != int.MaxValue)
            {
                return string.Format(StringResources.GetString("ControlPanelView.msgViewingHoursRental"), viewingHours);
            }
            //正常情况 不显示
            return string.Empty;
        }

        public object[] ConvertBack(object value , Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
