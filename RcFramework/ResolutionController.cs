/*
 * Checks the primary screen against two fixed minimums and warns in a message box when it falls
 * short.
 */
using System.Windows;

namespace ValletraCentralFx.Framework
{
    public static class ResolutionController
    {
        public const int MinimumWidth = 1024;
        public const int MinimumHeight = 600;

        /// <summary>
        /// True when the primary screen has at least 1024 x 600 pixels; otherwise tells the user.
        /// </summary>
        public static bool CheckMinimumDisplayRequirement()
        {
            // Both sides must pass, so a 1280 x 576 screen fails on height alone.
            if (SystemParameters.PrimaryScreenWidth >= MinimumWidth && SystemParameters.PrimaryScreenHeight >= MinimumHeight)
                return true;
            // The caption is empty when no main window exists yet.
            MessageBox.Show(string.Format("This program needs a screen of at least {0} x {1} pixels.", MinimumWidth, MinimumHeight),
                Application.Current.MainWindow != null ? Application.Current.MainWindow.Title : "",
                MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
        }
    }
}
