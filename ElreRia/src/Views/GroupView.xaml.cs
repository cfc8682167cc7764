/*
 * Lets the user move channels between a list of all channels and a group's channel list, by
 * dragging or by double-clicking. One hit-test helper maps a mouse position to the bound item
 * under it. Press handlers start a drag with that item. Drop and double-click handlers pass its
 * ChannelElement to the cached GroupViewModel: adding when it lands in the group's list, removing
 * when it lands in the list of all channels.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaktionslogik für GroupView.xaml
    /// </summary>
    public partial class GroupView
    {
        /// <summary>
        /// Cached by OnDataContextChanged, and every handler that calls the view model relies on
        /// it; a DataContext of another type leaves the previous reference in place.
        /// </summary>
        private GroupViewModel _groupViewModel;
        private ItemsControl _dragSource;

        public GroupView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is GroupViewModel)
                _groupViewModel = ((GroupViewModel)DataContext);
        }

        /// <summary>
        /// Hit-tests at point, then walks up the visual tree until ItemContainerGenerator
        /// recognises an element as an item container, and returns that container's bound item;
        /// reaching the list itself yields null. Example: a click on a TextBlock inside a
        /// ListBoxItem climbs from the TextBlock to the ListBoxItem and returns the channel view
        /// model bound to it.
        /// </summary>
        private static object GetDataFromItemsControl(ItemsControl source, Point point)
        {
            var element = source.InputHitTest(point) as UIElement;

            if (element != null)
            {
                var data = DependencyProperty.UnsetValue;
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);
                    if (data == DependencyProperty.UnsetValue)
                        element = VisualTreeHelper.GetParent(element) as UIElement;

                    if (element == source)
                        return null;
                }
                if (data != DependencyProperty.UnsetValue)
                    return data;
            }
            return null;
        }

        private void ListboxAllChannels_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var parent = (ItemsControl)sender;
            _dragSource = parent;
            // The item is looked up before the drag starts, so a press that hits no item starts no
            // drag.
            var data = GetDataFromItemsControl(_dragSource, e.GetPosition(parent));

            if (data != null)
                DragDrop.DoDragDrop(parent, data, DragDropEffects.Move);
        }

        private void ListboxChannels_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var parent = (ItemsControl)sender;
            _dragSource = parent;
            var data = GetDataFromItemsControl(_dragSource, e.GetPosition(parent));

            if (data != null)
                DragDrop.DoDragDrop(parent, data, DragDropEffects.Move);
        }

        private void ListboxAllChannels_Drop(object sender, DragEventArgs e)
        {
            var formats = e.Data.GetFormats();
            // Only the first listed format is read, and anything that is not a
            // TemplateChannelViewModel is ignored.
            var data = e.Data.GetData(formats[0]);
            var channelViewModel = data as TemplateChannelViewModel;
            if (channelViewModel != null)
                _groupViewModel.RemoveChannel(channelViewModel.ChannelElement);
        }

        private void ListboxChannels_Drop(object sender, DragEventArgs e)
        {
            var formats = e.Data.GetFormats();
            var data = e.Data.GetData(formats[0]);
            var channelViewModel = data as TemplateChannelViewModel;
            if (channelViewModel != null)
                _groupViewModel.AddChannel(channelViewModel.ChannelElement);
        }

        private void ListboxChannels_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var parent = (ItemsControl)sender;
            var data = GetDataFromItemsControl(parent, e.GetPosition(parent));
            // A null result, from a double-click off any item, passes this cast and skips the
            // call.
            var channelViewModel = (TemplateChannelViewModel)data;
            if (channelViewModel != null)
                _groupViewModel.RemoveChannel(channelViewModel.ChannelElement);
        }

        private void ListboxAllChannels_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var parent = (ItemsControl)sender;
            var data = GetDataFromItemsControl(parent, e.GetPosition(parent));
            var channelViewModel = (TemplateChannelViewModel)data;
            if (channelViewModel != null)
                _groupViewModel.AddChannel(channelViewModel.ChannelElement);
        }

        void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            _groupViewModel.Entity.Name = ((TextBox)e.OriginalSource).Text;
        }
    }
}
