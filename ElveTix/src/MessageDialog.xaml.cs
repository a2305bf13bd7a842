/*
 * Shows a modal message with up to two buttons and reports which button closed it. ShowMessage
 * builds and shows an instance in one call, while other code can set the properties directly and
 * host the dialog itself. Each button closes the dialog with 0 when it is the cancel button and 1
 * otherwise. SetButtonBehaviors decides which button is the cancel one from ButtonBehavior and the
 * buttons' visibility, both when ButtonBehavior changes and again on Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using ValletraCentralFx.Framework;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// This class handles communication with the UI.  The idea is to allow the user
    /// to show a message without worrying about the intricacies of displaying
    /// the message.  
    /// </summary>
    public partial class MessageDialog : DialogTask
    {
        public MessageDialog()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(MessageDialog_Loaded);
        }

        /// <summary>
        /// Shortcut with no second message and button 2 as the cancel button.
        /// </summary>
        public static int ShowMessage(string title, string instruction, string content, string button1Text, string button2Text)
        {
            return ShowMessage(title, instruction, content, string.Empty, button1Text, button2Text, ButtonBehaviors.Button2IsCancel);
        }
        
        /// <summary>
        /// Every argument is display text, not a resource key. An empty or null button2Text hides
        /// the second button and centers the remaining one; with two buttons both are
        /// right-aligned.
        /// </summary>
        public static int ShowMessage(string title, string instruction, string content, string content2, string button1Text, string button2Text, ButtonBehaviors buttonBehavior)
        {
            MessageDialog dialog = new MessageDialog();
            dialog.Style = Application.Current.TryFindResource("DialogTask") as Style;
            dialog.Title = title;
            dialog.MainInstruction = instruction;
            dialog.Message = content;
            dialog.Message2 = content2;
            dialog.ButtonBehavior = buttonBehavior;
            dialog.Button1Text = button1Text;
            if (!string.IsNullOrEmpty(button2Text))
            {
                dialog.Button2Text = button2Text;
            }

            dialog.ShowButton2 = !string.IsNullOrEmpty(button2Text);
            if (string.IsNullOrEmpty(button2Text))
            {
                dialog.DialogButtons.HorizontalAlignment = HorizontalAlignment.Center;
            }
            else
            {
                dialog.DialogButtons.HorizontalAlignment = HorizontalAlignment.Right;
            }

            return dialog.ShowDialog();
        }

        // Load button behaviors on Loaded to ensure the buttons exist
        void MessageDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // ShowMessage and ConfirmPurchaseView set button visibility after ButtonBehavior, so
            // the behavior is applied again here once all properties are in place.
            SetButtonBehaviors();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // The cancel-flagged button ends the dialog with 0 and the other with 1, whatever the
            // button's position.
            EndDialogCommand.Execute(_Button1.IsCancel ? 0 : 1, this);
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            EndDialogCommand.Execute(_Button2.IsCancel ? 0 : 1, this);
        }

        public enum ButtonBehaviors
        {
            Button1IsCancel = 0,
            Button2IsCancel = 1
        }

        public string Button1Text
        {
            set { _Button1.Content = value; }
        }

        public string Button2Text
        {
            set { _Button2.Content = value; }
        }

        public bool ShowButton1
        {
            set { _Button1.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool ShowButton2
        {
            set { _Button2.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Case trace: with both buttons visible and Button1IsCancel, button 1 stays cancel but
        /// button 2 gets focus. With both visible and Button2IsCancel, button 2 is cancel and
        /// focused. With only one button visible, that button becomes cancel and is focused. WPF
        /// presses the IsCancel button on Escape, so Escape yields 0.
        /// </summary>
        private void SetButtonBehaviors()
        {
            if (_Button2.Visibility == Visibility.Visible)
            {
                if ((ButtonBehavior == ButtonBehaviors.Button2IsCancel) ||
                       (_Button1.Visibility != Visibility.Visible))
                {
                    _Button1.IsCancel = false;
                    _Button2.IsCancel = true;
                }
                _Button2.Focus();
            }
            if (_Button1.Visibility == Visibility.Visible)
            {
                if (ButtonBehavior == ButtonBehaviors.Button1IsCancel)
                {
                    _Button1.IsCancel = true;
                    _Button2.IsCancel = false;
                }
                if (_Button2.Visibility != Visibility.Visible)
                {
                    _Button1.IsCancel = true;
                    _Button2.IsCancel = false;
                    _Button1.Focus();
                }
            }
        }
        
        public ButtonBehaviors ButtonBehavior
        {
            get { return (ButtonBehaviors)GetValue(ButtonBehaviorProperty); }
            set { SetValue(ButtonBehaviorProperty, value); }
        }

        /// <summary>
        /// Reapplies the behavior when the value changes. Setting the current value, including the
        /// Button2IsCancel default, raises no change, which the Loaded call covers.
        /// </summary>
        private static void OnButtonBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MessageDialog messageDialog = (MessageDialog)d;
            if (e.NewValue != null)
            {
                messageDialog.SetButtonBehaviors();
            }
        }

        public static readonly DependencyProperty ButtonBehaviorProperty =
            DependencyProperty.Register("ButtonBehavior", typeof(ButtonBehaviors), typeof(MessageDialog), new UIPropertyMetadata(ButtonBehaviors.Button2IsCancel, new PropertyChangedCallback(OnButtonBehaviorChanged)));
        
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(MessageDialog), new UIPropertyMetadata(""));

        public string Message2
        {
            get { return (string)GetValue(Message2Property); }
            set { SetValue(Message2Property, value); }
        }

        public static readonly DependencyProperty Message2Property =
            DependencyProperty.Register("Message2", typeof(string), typeof(MessageDialog), new UIPropertyMetadata("",new PropertyChangedCallback(OnMessage2Changed)));
                
        /// <summary>
        /// Collapses the second message line when the new text is null or empty and shows it
        /// otherwise.
        /// </summary>
        private static void OnMessage2Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MessageDialog messageDialog = (MessageDialog)d;
            if (e.NewValue != null)
            {
                messageDialog._Message2.Visibility = string.IsNullOrEmpty((string)e.NewValue) ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
                messageDialog._Message2.Visibility = Visibility.Collapsed;
            }
        }

        public string MainInstruction
        {
            get { return (string)GetValue(MainInstructionProperty); }
            set { SetValue(MainInstructionProperty, value); }
        }

        public static readonly DependencyProperty MainInstructionProperty =
            DependencyProperty.Register("MainInstruction", typeof(string), typeof(MessageDialog), new UIPropertyMetadata(""));

    }
}
