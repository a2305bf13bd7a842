using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ValletraCentralFx.Framework
{
    /// <summary>
    /// Arrow-key navigation between the fields of a form: an arrow that can do nothing more in
    /// its field moves the focus to the previous or next field.
    /// </summary>
    public static class ArrowKeyNavigator
    {
        /// <summary>
        /// Left at the start of the text and Up go back; Right at the end of the text and Down go on.
        /// </summary>
        public static void TextBoxPreviewArrowKeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            bool atStart = textBox == null || (textBox.CaretIndex == 0 && textBox.SelectionLength == 0);
            bool atEnd = textBox == null || (textBox.CaretIndex == textBox.Text.Length && textBox.SelectionLength == 0);
            if ((e.Key == Key.Left && atStart) || e.Key == Key.Up)
                Move(sender, FocusNavigationDirection.Previous, e);
            else if ((e.Key == Key.Right && atEnd) || e.Key == Key.Down)
                Move(sender, FocusNavigationDirection.Next, e);
        }

        /// <summary>
        /// Left and Right leave a closed combo box; Up and Down keep choosing its items.
        /// </summary>
        public static void ComboBoxPreviewArrowKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null && comboBox.IsDropDownOpen)
                return;
            if (e.Key == Key.Left)
                Move(sender, FocusNavigationDirection.Previous, e);
            else if (e.Key == Key.Right)
                Move(sender, FocusNavigationDirection.Next, e);
        }

        private static void Move(object sender, FocusNavigationDirection direction, KeyEventArgs e)
        {
            UIElement element = sender as UIElement;
            if (element != null && element.MoveFocus(new TraversalRequest(direction)))
                e.Handled = true;
        }
    }
}
