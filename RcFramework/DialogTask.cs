using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace ValletraCentralFx.Framework
{
    public enum DialogResults
    {
        Cancel = 0,
        OK = 1,
    }

    /// <summary>
    /// A modal dialog inside the main window. ShowDialog asks the main window to host it
    /// (PluginCommands.ShowDialogCommand), waits in a nested dispatcher frame until its content
    /// executes EndDialogCommand or Close is called, has it removed
    /// (PluginCommands.HideDialogCommand) and returns the result. Before the main window exists
    /// it shows itself in a modal window of its own. Only a shown dialog takes EndDialogCommand;
    /// in one that is not, the command goes on to the dialog around it.
    /// </summary>
    public class DialogTask : ContentControl
    {
        /// <summary>
        /// Ends the dialog that its target lies in; the parameter (0, 1, "0", a DialogResults)
        /// becomes the result.
        /// </summary>
        public static readonly RoutedCommand EndDialogCommand = new RoutedCommand("EndDialog", typeof(DialogTask));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(DialogTask));

        public static readonly DependencyProperty LeftProperty =
            DependencyProperty.Register("Left", typeof(double), typeof(DialogTask), new PropertyMetadata(0.0));

        private DispatcherFrame frame;

        private Window window;

        public DialogTask()
        {
            SetResourceReference(StyleProperty, "DialogTask");
            CommandBindings.Add(new CommandBinding(EndDialogCommand, OnEndDialog, (sender, e) => e.CanExecute = (frame != null || window != null)));
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// The dialog's offset from the right edge of the window's dialog area.
        /// </summary>
        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        public int DialogResult { get; set; }

        public int ShowDialog()
        {
            DialogResult = 0;
            if (Application.Current.MainWindow == null)
            {
                window = new Window { Content = this, Title = Title, SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterScreen };
                window.Loaded += (sender, e) => SetFocus();
                window.ShowDialog();
                window.Content = null;
                window = null;
                return DialogResult;
            }
            frame = new DispatcherFrame();
            PluginCommands.ShowDialogCommand.Execute(this, Application.Current.MainWindow);
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(SetFocus));
            Dispatcher.PushFrame(frame);
            PluginCommands.HideDialogCommand.Execute(this, Application.Current.MainWindow);
            return DialogResult;
        }

        public void Close()
        {
            if (frame != null)
            {
                frame.Continue = false;
                frame = null;
            }
            if (window != null)
                window.Close();
        }

        /// <summary>
        /// Puts the keyboard focus on the first control of the dialog.
        /// </summary>
        public void SetFocus()
        {
            MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        private void OnEndDialog(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = (e.Parameter == null) ? 0 : Convert.ToInt32(e.Parameter);
            Close();
            e.Handled = true;
        }
    }

    /// <summary>
    /// A page of a dialog, with the title the dialog shows for it.
    /// </summary>
    public class DialogPage : UserControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(DialogPage));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
