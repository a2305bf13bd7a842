using System.Windows;

namespace Valletra.WPF.Windows
{
    /// <summary>
    /// The licence agreement in a window of its own, for a start without the main window.
    /// </summary>
    public class EULAWindow : Window
    {
        public EULAWindow()
        {
            EULAView view = new EULAView();
            view.Answered += accepted =>
            {
                Accepted = accepted;
                Close();
            };
            Content = view;
            Title = "End-User License Agreement";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        public bool Accepted { get; private set; }
    }
}
