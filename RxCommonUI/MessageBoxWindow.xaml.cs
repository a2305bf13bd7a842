/*
 * The button and icon setters rebuild their XAML elements at once, so the window shows whichever
 * values were set last. Each button's click handler records its result and sets DialogResult,
 * which closes a window shown with ShowDialog.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Valletra.WPF.Windows
{
    /// <summary>
    /// A message box in the program's own window: the buttons of ButtonStyle (OK or Yes/No), the
    /// information icon when ImageStyle asks for it, and the button pressed in MessageBoxResult.
    /// </summary>
    public partial class MessageBoxWindow : Window
    {
        private MessageBoxButton buttonStyle;
        private MessageBoxImage imageStyle;

        public MessageBoxWindow()
        {
            InitializeComponent();
            // Set through the property so the panel already has an OK button before a caller picks
            // a style.
            ButtonStyle = MessageBoxButton.OK;
            // Stays None when the window is closed without a button, such as from the title bar.
            MessageBoxResult = MessageBoxResult.None;
        }

        public MessageBoxResult MessageBoxResult { get; private set; }

        public string MessageText
        {
            get { return _Message.Text; }
            set { _Message.Text = value; }
        }

        public MessageBoxButton ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                // Clearing first stops buttons of an earlier style from piling up; a style other
                // than OK or YesNo leaves the panel empty.
                _Buttons.Children.Clear();
                if (value == MessageBoxButton.OK)
                    AddButton("OK", MessageBoxResult.OK);
                if (value == MessageBoxButton.YesNo)
                {
                    AddButton("Yes", MessageBoxResult.Yes);
                    AddButton("No", MessageBoxResult.No);
                }
            }
        }

        public MessageBoxImage ImageStyle
        {
            get { return imageStyle; }
            set
            {
                imageStyle = value;
                // The system's information icon handle is converted to a WPF bitmap; any other
                // image clears the icon.
                _Icon.Source = (value != MessageBoxImage.Information) ? null :
                    Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Information.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
        }

        private void AddButton(string text, MessageBoxResult result)
        {
            Button button = new Button { Content = text, MinWidth = 80, Margin = new Thickness(8, 0, 0, 0) };
            button.Click += (s, e) =>
            {
                MessageBoxResult = result;
                // OK and Yes give true, No gives false.
                DialogResult = result == MessageBoxResult.OK || result == MessageBoxResult.Yes;
            };
            _Buttons.Children.Add(button);
        }
    }
}
