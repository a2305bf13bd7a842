/*
 * Shows the licence agreement and reports the choice through Answered, true for Accept and false
 * for Decline; EULADialog and EULAWindow store that answer as Accepted and then end their dialog
 * or window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Valletra.WPF.Windows
{
    public partial class EULAView : UserControl
    {
        public EULAView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised with true for Accept and false for Decline.
        /// </summary>
        public event Action<bool> Answered;

        private void OnAccept(object sender, RoutedEventArgs e)
        {
            Answered(true);
        }

        private void OnDecline(object sender, RoutedEventArgs e)
        {
            Answered(false);
        }
    }
}
