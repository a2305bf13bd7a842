// STAND-IN for the HP TouchSmart notification API (HPTouchSmart), outside code that can't be had
// here: a notice for the TouchSmart shell. It shows the notice in a small window of its own at the
// bottom right of the screen, which closes after a few seconds.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace HPTouchSmart
{
    public enum MessageIcon
    {
        Information,
    }

    public class Message
    {
        private Message(string title, string text, MessageIcon icon)
        {
            Title = title;
            Text = text;
        }

        public string Title { get; private set; }

        public string Text { get; private set; }

        public static Message Create(string title, string text, MessageIcon icon)
        {
            Message message = new Message(title, text, icon);
            Application.Current.Dispatcher.BeginInvoke(new Action(message.Show));
            return message;
        }

        private void Show()
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = Title, FontWeight = FontWeights.Bold });
            panel.Children.Add(new TextBlock { Text = Text, TextWrapping = TextWrapping.Wrap });
            Window window = new Window
            {
                Title = Title, Content = panel, Width = 320, SizeToContent = SizeToContent.Height,
                WindowStyle = WindowStyle.ToolWindow, ShowActivated = false, Topmost = true,
                Left = SystemParameters.WorkArea.Right - 330, Top = SystemParameters.WorkArea.Bottom - 120,
            };
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            timer.Tick += delegate { timer.Stop(); window.Close(); };
            window.Show();
            timer.Start();
        }
    }
}
