using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ValletraCentralFx.Framework
{
    /// <summary>
    /// A carousel: its items stand in one row, and the current item is moved to the middle. The
    /// arrow keys, a click, the page methods and a slider (Scroll) change the current item; Enter
    /// or a double click on an item raises Launch.
    /// </summary>
    public class WelranoTouchScroller : Panel
    {
        public static readonly DependencyProperty CurrentItemProperty =
            DependencyProperty.Register("CurrentItem", typeof(int), typeof(WelranoTouchScroller),
                new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly RoutedEvent LaunchEvent =
            EventManager.RegisterRoutedEvent("Launch", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WelranoTouchScroller));

        public WelranoTouchScroller()
        {
            Focusable = true;
            ClipToBounds = true;
        }

        public event RoutedEventHandler Launch
        {
            add { AddHandler(LaunchEvent, value); }
            remove { RemoveHandler(LaunchEvent, value); }
        }

        /// <summary>
        /// The index of the current item; -1 or past the end while the carousel is refilled.
        /// </summary>
        public int CurrentItem
        {
            get { return (int)GetValue(CurrentItemProperty); }
            set { SetValue(CurrentItemProperty, value); }
        }

        public int Count
        {
            get { return InternalChildren.Count; }
        }

        public UIElement SelectedItem
        {
            get { return (CurrentItem >= 0 && CurrentItem < Count) ? InternalChildren[CurrentItem] : null; }
        }

        public int IndexOf(UIElement item)
        {
            return InternalChildren.IndexOf(item);
        }

        public void InsertItem(UIElement item)
        {
            InternalChildren.Add(item);
            if (CurrentItem < 0)
                CurrentItem = 0;
        }

        public void ReplaceItem(int index, UIElement item)
        {
            InternalChildren.RemoveAt(index);
            InternalChildren.Insert(index, item);
        }

        public void Clear()
        {
            InternalChildren.Clear();
            CurrentItem = -1;
        }

        /// <summary>
        /// Moves back by the items that fit in the view.
        /// </summary>
        public void PageUp()
        {
            MoveTo(CurrentItem - ItemsPerPage());
        }

        /// <summary>
        /// Moves on by the items that fit in the view.
        /// </summary>
        public void PageDown()
        {
            MoveTo(CurrentItem + ItemsPerPage());
        }

        /// <summary>
        /// Follows a slider whose value 0..1 runs over the items.
        /// </summary>
        public void Scroll(double oldValue, double newValue)
        {
            if (Count > 0)
                MoveTo((int)Math.Round(newValue * (Count - 1)));
        }

        private void MoveTo(int index)
        {
            if (Count > 0)
                CurrentItem = Math.Max(0, Math.Min(Count - 1, index));
        }

        private int ItemsPerPage()
        {
            if (Count == 0 || InternalChildren[0].DesiredSize.Width <= 0)
                return 1;
            return Math.Max(1, (int)(ActualWidth / InternalChildren[0].DesiredSize.Width));
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size desired = new Size();
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(double.PositiveInfinity, availableSize.Height));
                desired.Width += child.DesiredSize.Width;
                desired.Height = Math.Max(desired.Height, child.DesiredSize.Height);
            }
            if (!double.IsInfinity(availableSize.Width))
                desired.Width = Math.Min(desired.Width, availableSize.Width);
            return desired;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The row is shifted so that the middle of the current item is the middle of the view.
            double shift = 0, x = 0;
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                double width = InternalChildren[i].DesiredSize.Width;
                if (i == CurrentItem)
                    shift = finalSize.Width / 2 - (x + width / 2);
                x += width;
            }
            x = shift;
            foreach (UIElement child in InternalChildren)
            {
                child.Arrange(new Rect(x, 0, child.DesiredSize.Width, finalSize.Height));
                x += child.DesiredSize.Width;
            }
            return finalSize;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Left)
                MoveTo(CurrentItem - 1);
            else if (e.Key == Key.Right)
                MoveTo(CurrentItem + 1);
            else if (e.Key == Key.Enter && SelectedItem != null)
                RaiseEvent(new RoutedEventArgs(LaunchEvent, this));
            else
                return;
            e.Handled = true;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                if (InternalChildren[i].IsMouseOver)
                {
                    CurrentItem = i;
                    if (e.ClickCount == 2)
                        RaiseEvent(new RoutedEventArgs(LaunchEvent, this));
                    break;
                }
            }
            Focus();
        }
    }
}
