using System.Windows;

namespace Valletra.WPF.Windows
{
    /// <summary>
    /// A message window: a bold abstract, the message, an OK button and, if asked, a Cancel
    /// button. ShowDialog returns true for OK.
    /// </summary>
    public partial class DialogBase : Window
    {
        public DialogBase()
        {
            InitializeComponent();
            okButtonText = "OK";
        }

        public bool showCancelButton
        {
            get { return _Cancel.Visibility == Visibility.Visible; }
            set { _Cancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public string okButtonText
        {
            get { return _OK.Content as string; }
            set { _OK.Content = value; }
        }

        public string msgAbstractText
        {
            get { return _Abstract.Text; }
            set { _Abstract.Text = value; }
        }

        public string messageText
        {
            get { return _Message.Text; }
            set { _Message.Text = value; }
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
