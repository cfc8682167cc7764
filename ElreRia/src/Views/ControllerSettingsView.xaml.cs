/*
 * Code-behind for the controller settings view: it opens help on F1, takes keyboard focus when
 * shown, and reorders record profiles by drag and drop. A left-button press on a profile's text
 * block stores that profile in _dragSource and starts a drag. A drop on another profile's text
 * block moves the source profile to the target's index. _dragSource is cleared when DoDragDrop
 * returns, so only drops made during a drag started here take effect.
 */
using System;
using System.Diagnostics;

using System.Windows;
using System.Windows.Input;

using System.Windows.Controls;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    public partial class ControllerSettingsView
    {
        /// <summary>
        /// Profile being dragged; it is non-null only while DoDragDrop is running.
        /// </summary>
        private RecordProfileViewModel _dragSource;

        public ControllerSettingsView()
        {
            InitializeComponent();
        }

        private void OnControllerSettingsViewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.F1))
            {
                HandleF1();
            }
        }

        private void OnControllerSettingsViewIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                Focusable = true;
                Keyboard.Focus(this);
            }
        }

        private void HandleF1()
        {
            // Opens the help file by a relative name, so it is looked up against the process's
            // current directory.
            Process.Start("mres.chm");
        }

        /// <summary>
        /// Returns the text block's profile view model, or null when its DataContext has another
        /// type.
        /// </summary>
        private static RecordProfileViewModel GetDataFromItemsControl(TextBlock source, Point point)
        {
            if (source.DataContext is RecordProfileViewModel)
            {
                var item = (RecordProfileViewModel)source.DataContext;
                return item;
            }

            return null;
        }

        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var textBlock = (TextBlock)sender;
            RecordProfileViewModel data = GetDataFromItemsControl(textBlock, e.GetPosition(textBlock));

            if (null != data)
            {
                _dragSource = data;
                // DoDragDrop blocks until the drop or cancel ends the drag, so clearing the field
                // afterwards ends the drag state.
                DragDrop.DoDragDrop(textBlock, data, DragDropEffects.Move);
                _dragSource = null;
            }
        }

        private void StackPanel_Drop(object sender, DragEventArgs e)
        {
            object data = ((TextBlock)e.Source).DataContext;
            
            var item = data as RecordProfileViewModel;

            // Dropping a profile onto one at the same index, or a drop with no drag started here,
            // changes nothing.
            if (_dragSource != null && item != null && _dragSource.Entity.Index != item.Entity.Index)
            {
                _dragSource.MoveProfileToIndex(item.Entity.Index);
            }
        }
    }
}
