// STAND-IN for the HP TouchSmart WPF control library (hp.PSG.UI.Controls), outside code that
// can't be had here: each control is a plain WPF control on the base its uses need, with the
// members the program calls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace hp.PSG.UI.Controls
{
    /// <summary>
    /// A slider; its track fills up to the thumb.
    /// </summary>
    public class FillSlider : Slider
    {
    }

    /// <summary>
    /// A text box that selects its whole text when it gets the keyboard focus.
    /// </summary>
    public class DefaultSelectedTextBox : TextBox
    {
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            SelectAll();
        }
    }

    /// <summary>
    /// A password field whose text is read and cleared like a text box's.
    /// </summary>
    public class CustomizedPasswordBox : UserControl
    {
        private readonly PasswordBox box = new PasswordBox();

        public CustomizedPasswordBox()
        {
            Content = box;
            Focusable = true;
        }

        public string Text
        {
            get { return box.Password; }
            set { box.Password = value; }
        }

        public void Clear()
        {
            box.Clear();
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this)
                box.Focus();
        }
    }

    /// <summary>
    /// The busy animation: it runs while AutoShow is true.
    /// </summary>
    public class LayoutChangeWaitAnimation : ContentControl
    {
        public static readonly DependencyProperty AutoShowProperty =
            DependencyProperty.Register("AutoShow", typeof(bool), typeof(LayoutChangeWaitAnimation),
                new PropertyMetadata(false, (d, e) => ((LayoutChangeWaitAnimation)d).bar.IsIndeterminate = (bool)e.NewValue));

        private readonly ProgressBar bar = new ProgressBar { Width = 120, Height = 10 };

        public LayoutChangeWaitAnimation()
        {
            Content = bar;
        }

        public bool AutoShow
        {
            get { return (bool)GetValue(AutoShowProperty); }
            set { SetValue(AutoShowProperty, value); }
        }
    }
}

namespace hp.PSG.UI.Controls
{
    /// <summary>
    /// The state the TouchSmart shell puts an application in.
    /// </summary>
    public enum TouchSmartState
    {
        Normal,
        Idle,
        Minimized,
    }

    /// <summary>
    /// The sizes of the TouchSmart shell's views, largest first.
    /// </summary>
    public enum InfoViewType
    {
        Large,
        Wide,
        Medium,
        Small,
    }

    /// <summary>
    /// A view size: the share of the screen's width and height a window needs to get it.
    /// </summary>
    public class InfoViewItem
    {
        public InfoViewItem(double wPercent, double hPercent, InfoViewType type)
        {
            WPercent = wPercent;
            HPercent = hPercent;
            Type = type;
        }

        public double WPercent { get; private set; }

        public double HPercent { get; private set; }

        public InfoViewType Type { get; private set; }
    }
}
