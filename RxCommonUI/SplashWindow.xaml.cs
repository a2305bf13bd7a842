/*
 * A window whose whole content and look come from its XAML.
 */
using System.Windows;

namespace Valletra.WPF.Windows
{
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();
        }
    }
}
