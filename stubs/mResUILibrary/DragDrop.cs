// Stand-in for the drag-and-drop attached properties of mResUILibrary (in-house UI library,
// not available): lets views drag list items and drop them onto an IDropTarget view model.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace mResUILibrary
{
    /// <summary>
    /// Attached properties for drag and drop between lists.
    /// <list type="bullet">
    /// <item><c>IsDragSource</c>: pressing and moving the mouse drags the item under it (for an
    /// ItemsControl) or the element's DataContext (for any other element).</item>
    /// <item><c>IsDropTarget</c>: dragged data is offered to the element's DataContext when that
    /// is an <see cref="IDropTarget"/>, with the gap of the list under the mouse as
    /// <see cref="IDropInfo.InsertIndex"/>.</item>
    /// </list>
    /// </summary>
    public static class DragDrop
    {
        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
            "IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
            "IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDropTargetChanged));

        private const string DataFormat = "mResUILibrary.DragDrop";

        private static object _pressedData;
        private static Point _pressedPosition;
        private static Adorner _adorner;

        public static bool GetIsDragSource(UIElement element)
        {
            return (bool)element.GetValue(IsDragSourceProperty);
        }

        public static void SetIsDragSource(UIElement element, bool value)
        {
            element.SetValue(IsDragSourceProperty, value);
        }

        public static bool GetIsDropTarget(UIElement element)
        {
            return (bool)element.GetValue(IsDropTargetProperty);
        }

        public static void SetIsDropTarget(UIElement element, bool value)
        {
            element.SetValue(IsDropTargetProperty, value);
        }

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.PreviewMouseLeftButtonDown -= OnDragSourceMouseDown;
            element.PreviewMouseMove -= OnDragSourceMouseMove;
            element.PreviewMouseLeftButtonUp -= OnDragSourceMouseUp;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += OnDragSourceMouseDown;
                element.PreviewMouseMove += OnDragSourceMouseMove;
                element.PreviewMouseLeftButtonUp += OnDragSourceMouseUp;
            }
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.DragEnter -= OnDropTargetDragOver;
            element.DragOver -= OnDropTargetDragOver;
            element.DragLeave -= OnDropTargetDragLeave;
            element.Drop -= OnDropTargetDrop;
            element.AllowDrop = (bool)e.NewValue;
            if ((bool)e.NewValue)
            {
                element.DragEnter += OnDropTargetDragOver;
                element.DragOver += OnDropTargetDragOver;
                element.DragLeave += OnDropTargetDragLeave;
                element.Drop += OnDropTargetDrop;
            }
        }

        private static void OnDragSourceMouseDown(object sender, MouseButtonEventArgs e)
        {
            var element = (UIElement)sender;
            _pressedPosition = e.GetPosition(element);
            _pressedData = null;

            var itemsControl = element as ItemsControl;
            if (itemsControl != null)
            {
                var container = GetContainerAt(itemsControl, _pressedPosition);
                if (container != null)
                {
                    _pressedData = itemsControl.ItemContainerGenerator.ItemFromContainer(container);
                }
            }
            else
            {
                _pressedData = (element as FrameworkElement)?.DataContext;
            }
        }

        private static void OnDragSourceMouseMove(object sender, MouseEventArgs e)
        {
            if (_pressedData == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            var element = (UIElement)sender;
            var position = e.GetPosition(element);
            if (Math.Abs(position.X - _pressedPosition.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(position.Y - _pressedPosition.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            var data = _pressedData;
            _pressedData = null;
            System.Windows.DragDrop.DoDragDrop(element, new DataObject(DataFormat, data), DragDropEffects.Copy | DragDropEffects.Move);
        }

        private static void OnDragSourceMouseUp(object sender, MouseButtonEventArgs e)
        {
            _pressedData = null;
        }

        private static void OnDropTargetDragOver(object sender, DragEventArgs e)
        {
            var element = (UIElement)sender;
            var handler = GetHandler(element);
            var dropInfo = CreateDropInfo(element, e, out ItemsControl itemsControl);
            e.Handled = true;
            if (handler == null || dropInfo == null)
            {
                e.Effects = DragDropEffects.None;
                RemoveAdorner();
                return;
            }

            handler.DragOver(dropInfo);
            e.Effects = dropInfo.Effects;
            if (dropInfo.DropTargetAdorner == DropTargetAdorners.Insert && dropInfo.Effects != DragDropEffects.None && itemsControl != null)
            {
                ShowInsertionAdorner(itemsControl, dropInfo.InsertIndex);
            }
            else
            {
                RemoveAdorner();
            }
        }

        private static void OnDropTargetDragLeave(object sender, DragEventArgs e)
        {
            RemoveAdorner();
        }

        private static void OnDropTargetDrop(object sender, DragEventArgs e)
        {
            RemoveAdorner();
            var element = (UIElement)sender;
            var handler = GetHandler(element);
            var dropInfo = CreateDropInfo(element, e, out _);
            e.Handled = true;
            if (handler == null || dropInfo == null)
            {
                return;
            }

            handler.DragOver(dropInfo);
            if (dropInfo.Effects == DragDropEffects.None)
            {
                return;
            }

            handler.Drop(dropInfo);
            e.Effects = dropInfo.Effects;
        }

        private static IDropTarget GetHandler(UIElement element)
        {
            return (element as FrameworkElement)?.DataContext as IDropTarget;
        }

        /// <summary>
        /// Null when the drag does not come from a drag source of this class.
        /// </summary>
        private static DropInfo CreateDropInfo(UIElement element, DragEventArgs e, out ItemsControl itemsControl)
        {
            itemsControl = null;
            if (!e.Data.GetDataPresent(DataFormat))
            {
                return null;
            }

            var data = e.Data.GetData(DataFormat);
            itemsControl = element as ItemsControl ?? FindItemsControlUnderMouse(element, e.GetPosition(element));
            var insertIndex = itemsControl != null ? GetInsertIndex(itemsControl, e.GetPosition(itemsControl)) : 0;
            return new DropInfo(data, insertIndex);
        }

        private static ItemsControl FindItemsControlUnderMouse(UIElement element, Point position)
        {
            var current = element.InputHitTest(position) as DependencyObject;
            while (current != null && current != element)
            {
                var itemsControl = current as ItemsControl;
                if (itemsControl != null)
                {
                    return itemsControl;
                }

                current = current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
            }

            return null;
        }

        /// <summary>
        /// The gap under the mouse: the index of the item under it, plus one when the mouse is in
        /// the item's second half; the item count when the mouse is over no item.
        /// </summary>
        private static int GetInsertIndex(ItemsControl itemsControl, Point position)
        {
            var container = GetContainerAt(itemsControl, position);
            if (container == null)
            {
                return itemsControl.Items.Count;
            }

            var index = itemsControl.ItemContainerGenerator.IndexFromContainer(container);
            var bounds = GetBounds(itemsControl, container);
            var isInSecondHalf = IsHorizontal(container)
                ? position.X > bounds.Left + bounds.Width / 2
                : position.Y > bounds.Top + bounds.Height / 2;
            return isInSecondHalf ? index + 1 : index;
        }

        private static FrameworkElement GetContainerAt(ItemsControl itemsControl, Point position)
        {
            var hit = itemsControl.InputHitTest(position) as DependencyObject;
            return hit == null ? null : ItemsControl.ContainerFromElement(itemsControl, hit) as FrameworkElement;
        }

        private static Rect GetBounds(ItemsControl itemsControl, FrameworkElement container)
        {
            return container.TransformToAncestor(itemsControl).TransformBounds(new Rect(container.RenderSize));
        }

        private static bool IsHorizontal(FrameworkElement container)
        {
            var panel = VisualTreeHelper.GetParent(container);
            var stackPanel = panel as StackPanel;
            if (stackPanel != null)
            {
                return stackPanel.Orientation == Orientation.Horizontal;
            }

            var virtualizingStackPanel = panel as VirtualizingStackPanel;
            if (virtualizingStackPanel != null)
            {
                return virtualizingStackPanel.Orientation == Orientation.Horizontal;
            }

            var wrapPanel = panel as WrapPanel;
            return wrapPanel != null && wrapPanel.Orientation == Orientation.Horizontal;
        }

        private static void ShowInsertionAdorner(ItemsControl itemsControl, int insertIndex)
        {
            RemoveAdorner();
            var layer = AdornerLayer.GetAdornerLayer(itemsControl);
            if (layer == null || itemsControl.Items.Count == 0)
            {
                return;
            }

            var isAfterLast = insertIndex >= itemsControl.Items.Count;
            var container = itemsControl.ItemContainerGenerator.ContainerFromIndex(isAfterLast ? itemsControl.Items.Count - 1 : insertIndex) as FrameworkElement;
            if (container == null)
            {
                return;
            }

            var bounds = GetBounds(itemsControl, container);
            Point start;
            Point end;
            if (IsHorizontal(container))
            {
                var x = isAfterLast ? bounds.Right : bounds.Left;
                start = new Point(x, bounds.Top);
                end = new Point(x, bounds.Bottom);
            }
            else
            {
                var y = isAfterLast ? bounds.Bottom : bounds.Top;
                start = new Point(bounds.Left, y);
                end = new Point(bounds.Right, y);
            }

            _adorner = new DropTargetInsertionAdorner(itemsControl, start, end);
            layer.Add(_adorner);
        }

        private static void RemoveAdorner()
        {
            if (_adorner == null)
            {
                return;
            }

            AdornerLayer.GetAdornerLayer(_adorner.AdornedElement)?.Remove(_adorner);
            _adorner = null;
        }
    }
}
