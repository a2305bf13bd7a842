using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using ValletraCentralFx.Framework;

namespace Welrano.RCPlugin.Venue
{
	/// <summary>
	/// Interaction logic for AuthenticateTask.xaml
    /// </summary>
    /// <summary>
    /// accepts a username and password
    /// verifies the username and password
    /// </summary>
	public partial class AuthenticateTask : RcTaskUI
	{
        public AuthenticateTask()
        {
			InitializeComponent();

            // Make 'Back' work
            _frame.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Back)));
            // Workaround for BrowserNavigation.LeftBack in PortalFramework2008. Second back doesn't work.
            _frame.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Left, ModifierKeys.Alt)));
            // The task always opens on the sign-in page.
            SignInView p = new SignInView();
            _frame.Navigate(p);
		}

        void TaskUI_Loaded(object sender, RoutedEventArgs e)
        {
            if (_frame.Content != null && !(_frame.Content is SignInView))
                _frame.Navigate(new SignInView());
        }
    }
}
