/*
 * Turns a download or sync status value into what a progress display binds to: whether the
 * progress area shows, what caption it carries and whether its bar runs in indeterminate mode.
 * Each converter casts its bound inputs straight to EStatus, int or long, so a binding that
 * supplies other types fails with a cast exception instead of falling back. All three converters
 * are one-way, and every ConvertBack throws NotSupportedException.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Shows the progress area for the eight active, pending and paused download or sync states.
    /// Any other status yields Hidden, which, unlike Collapsed, keeps the element's layout space,
    /// so surrounding content does not shift when progress appears.
    /// </summary>
    public class ProgressVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(Visibility))
            {
                throw new InvalidOperationException("The target must be Visibility!");
            }

            EStatus eStatus = (EStatus)value;

            switch (eStatus)
            {
                case EStatus.PremiumDownloading:
                case EStatus.PremiumDownloadPaused:
                case EStatus.SyncStarting:
                case EStatus.Syncing:
                case EStatus.PortableDownloadPending:
                case EStatus.PremiumDownloadPending:
                case EStatus.PortableDownloading:
                case EStatus.PortableDownloadPaused:
                    return Visibility.Visible;
            }

            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("The method or operation is not implemented.");
        }
    }

    /// <summary>
    /// Builds the progress caption from four bound values in a fixed order: status, percent,
    /// current amount and total amount. Any other count throws.
    /// </summary>
    public class ProgressTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length != 4)
            {
                throw new Exception("Invalid Arguements!");
            }

            if (targetType != typeof(string))
            {
                throw new InvalidOperationException("The target must be string!");
            }

            // These are unboxing casts. values[1] must be a boxed int and values[2] and values[3]
            // boxed longs, or an InvalidCastException is thrown.
            EStatus eStatus = (EStatus)values[0];
            int progress = (int)values[1];
            long current = (long)values[2];
            long total = (long)values[3];

            // Statuses not handled in the switch below leave the caption empty.
            string state = "";

            switch (eStatus)
            {
                case EStatus.PremiumDownloading:
                    state = string.Format(StringResources.GetString("Library.labelDownloading"), progress);
                    break;
                case EStatus.PortableDownloading:
                    state = string.Format(StringResources.GetString("Library.labelDownloadingPortable"), progress);
                    break;
                case EStatus.PremiumDownloadPaused:
                    state = StringResources.GetString("Library.labelDownloadPaused");
                    break;
                case EStatus.PortableDownloadPaused:
                    state = StringResources.GetString("Library.labelDownloadPortablePaused");
                    break;
                case EStatus.PremiumDownloadPending:
                case EStatus.PortableDownloadPending:
                    state = StringResources.GetString("Library.labelDownloadPending");
                    break;
                case EStatus.SyncStarting:
                    // This is the only caption written as a literal; all the others are looked up
                    // in StringResources.
                    state = "Prepare copying to device...";
                    break;
                case EStatus.Syncing:
                    state = string.Format(StringResources.GetString("Library.labelSyncing"), progress);
                    break;
            }

            string size = "";

            // States with a measurable amount get a second line with both amounts divided by
            // 1,000,000. For example, current 2,500,000 and total 10,000,000 reach the format as
            // 2.5 and 10. Pending and SyncStarting states return the caption line alone.
            switch (eStatus)
            {
                case EStatus.PremiumDownloading:
                case EStatus.PremiumDownloadPaused:
                case EStatus.PortableDownloading:
                case EStatus.PortableDownloadPaused:
                case EStatus.Syncing:
                    size = string.Format(StringResources.GetString("Library.labelDownloadedSize"), current / 1000000.0, total / 1000000.0);
                    return state + "\n" + size;
            }

            return state;

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("The method or operation is not implemented.");
        }
    }

    /// <summary>
    /// Sets indeterminate mode only for the two pending states, because they carry no percentage to
    /// display.
    /// </summary>
    public class ProgressIndeterminateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(Boolean))
            {
                throw new InvalidOperationException("The target must be bool!");
            }

            EStatus eStatus = (EStatus)value;

            if (eStatus == EStatus.PortableDownloadPending || eStatus == EStatus.PremiumDownloadPending)
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("The method or operation is not implemented.");
        }
    }

    public class MMTaskUIDelegate
    {        
        /// <summary>
        /// Returns the object from MMTaskUI.GetTaskUI cast to MMTaskUI. The cast throws if that
        /// object is of a different type.
        /// </summary>
        public static MMTaskUI GetInstance()
        {
            object taskUI = MMTaskUI.GetTaskUI();
            return (MMTaskUI)taskUI;
        }
    }
}
