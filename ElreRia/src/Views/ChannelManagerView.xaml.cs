/*
 * Code-behind that turns keyboard input into calls on the channel manager view model and keeps the
 * selected channel scrolled into view. OnDataContextChanged stores the view model in a field that
 * every handler uses. Handlers read live key state through Keyboard.IsKeyDown rather than e.Key,
 * so each chord that is currently held runs its handler within the same event. The two list boxes'
 * preview handlers send navigation keys to the same handlers as the view's own key handler.
 * Navigation handlers write the new index to _lastSelectedIndex before ScrollIntoChannel reads it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Views
{
    public partial class ChannelManagerView
    {
        /// <summary>
        /// Index of the channel to bring into view; written by ScrollBothChannelLists and read by
        /// ScrollIntoChannel, which uses it as an index into the list's Items.
        /// </summary>
        private int _lastSelectedIndex;
        /// <summary>
        /// Stays null until the DataContext is a ChannelManagerViewModel; every key handler
        /// dereferences it.
        /// </summary>
        private ChannelManagerViewModel _viewModel;

        public ChannelManagerView()
        {
			InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Any other DataContext type is ignored, so the previously stored view model stays in
            // use.
            var viewModel = DataContext as ChannelManagerViewModel;
            if (viewModel != null)
            {
                _viewModel = viewModel;
            }
        }

        private void OnChannelManagerViewKeyDown(object sender, KeyEventArgs e)
        {
            // Shift+F1 is tested first, and the else keeps help from also opening when Shift is
            // held. Only left Shift counts for the function-key chords.
            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.F1))
            {
                HandleShiftF1();
            }
            else if (Keyboard.IsKeyDown(Key.F1))
            {
                HandleF1();
            }

            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.F12))
            {
                HandleShiftF12();
            }

            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.F2))
            {
                HandleShiftF2();
            }

            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.F11))
            {
                HandleShiftF11();
            }

            // Plus on the main keyboard and Add on the keypad both switch to the full view; minus
            // and Subtract below switch to the minimized view.
            if ((Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.OemPlus)) ||
                (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.Add)))
            {
                HandleShiftAdd();
            }

            if ((Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.OemMinus)) || 
                (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.Subtract)))
            {
                HandleShiftMinus();
            }

            // Either Ctrl key with A selects all channels.
            if ((Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.A)) ||
                (Keyboard.IsKeyDown(Key.RightCtrl) && Keyboard.IsKeyDown(Key.A)))
            {
                HandleCtrlAKeysDown();
            }

            // These are separate ifs, not else-ifs, so if several navigation keys are held at
            // once, each matching handler runs in this order.
            if (Keyboard.IsKeyDown(Key.Down))
            {
                HandleDownKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Up))
            {
                HandleUpKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Right))
            {
                HandleRightKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Left))
            {
                HandleLeftKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Home))
            {
                HandleHomeKey(e);
            }

            if (Keyboard.IsKeyDown(Key.End))
            {
                HandleEndKey(e);
            }
        }

        private void OnChannelManagerViewVisibleChange(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                // The view is made focusable before Keyboard.Focus, so it can take focus and its
                // key handler receives keys when it is shown.
                Focusable = true;
                Keyboard.Focus(this);
            }
        }

        private void OnChannelNormalListboxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handlers mark the event handled after a move, so the list box's own key handling
            // does not also move the selection.
            if (Keyboard.IsKeyDown(Key.Down))
            {
                HandleDownKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Up))
            {
                HandleUpKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Home))
            {
                HandleHomeKey(e);
            }

            if (Keyboard.IsKeyDown(Key.End))
            {
                HandleEndKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Right))
            {
                HandleRightKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Left))
            {
                HandleLeftKey(e);
            }
        }

        /// <summary>
        /// Same routing as the normal list, for the minimized channel list.
        /// </summary>
        private void OnChannelMinimizedListboxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Down))
            {
                HandleDownKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Up))
            {
                HandleUpKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Home))
            {
                HandleHomeKey(e);
            }

            if (Keyboard.IsKeyDown(Key.End))
            {
                HandleEndKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Right))
            {
                HandleRightKey(e);
            }

            if (Keyboard.IsKeyDown(Key.Left))
            {
                HandleLeftKey(e);
            }
        }

        private void HandleF1()
        {
            _viewModel.ShowHelpFile();
        }

        private void HandleShiftMinus()
        {
            _viewModel.IsMinimizedViewActive = true;
        }

        private void HandleShiftAdd()
        {
            _viewModel.IsMinimizedViewActive = false;
        }

        /// <summary>
        /// Unlike Up, Down, Home and End, Right and Left always mark the event handled, even when
        /// nothing is selected.
        /// </summary>
        private void HandleRightKey(KeyEventArgs keyEventArgs)
        {
            _viewModel.ExpandSelectedChannels();
            keyEventArgs.Handled = true;
        }

        private void HandleLeftKey(KeyEventArgs keyEventArgs)
        {
            _viewModel.CollapseSelectedChannels();
            keyEventArgs.Handled = true;
        }

        private void HandleCtrlAKeysDown()
        {
            _viewModel.SelectAllChannels();
        }

        /// <summary>
        /// Each Shift handler checks the matching Can property first, so the key does nothing when
        /// that command is unavailable.
        /// </summary>
        private void HandleShiftF11()
        {
            if (_viewModel.CanStartMultipleSeamlessRecording)
            {
                _viewModel.StartMultipleSeamlessRecording();
            }
        }

        private void HandleShiftF2()
        {
            if (_viewModel.CanStartMultipleWildRecordings)
            {
                _viewModel.StartMultipleWildRecordings();
            }
        }

        private void HandleShiftF12()
        {
            if (_viewModel.CanStopMultipleRecording)
            {
                _viewModel.StopMultipleRecording();
            }
        }

        private void HandleShiftF1()
        {
            if (_viewModel.CanStartMultipleRecording)
            {
                _viewModel.StartMultipleRecording();
            }
        }

        private void HandleEndKey(KeyEventArgs e)
        {
            // If the view model does not move to the last channel, the event stays unhandled and
            // nothing scrolls.
            if (!_viewModel.GoToLastChannel())
            {
                return;
            }

            // With 10 channels this scrolls to index 9.
            ScrollBothChannelLists(_viewModel.ChannelCollection.Count - 1);
			e.Handled = true;
        }

        /// <summary>
        /// Stores the index, then brings the matching container of ChannelNormalItemsControl into
        /// view.
        /// </summary>
        private void ScrollBothChannelLists(int index)
        {
            _lastSelectedIndex = index;
            ScrollIntoChannel(ChannelNormalItemsControl);
        }

        private void HandleHomeKey(KeyEventArgs e)
        {
            if (!_viewModel.GoToFirstChannel())
            {
                return;
            }

			ScrollBothChannelLists(0);
            e.Handled = true;
        }

        private void HandleUpKey(KeyEventArgs e)
        {
            // While a combo box or its item has focus, Up and Down are left unhandled so the combo
            // box keeps its own arrow-key behavior.
            var focusedElement = Keyboard.FocusedElement as UIElement;
            if (focusedElement is ComboBox || focusedElement is ComboBoxItem)
            {
                return;
            }

            // Either Shift key is passed to the view model as the flag. It returns the new channel
            // index, or -1 when no move happened.
            var index = _viewModel.UpSelectChannel(Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift));
            if (index == -1)
            {
                return;
            }

            ScrollBothChannelLists(index);
            e.Handled = true;
        }

        private void HandleDownKey(KeyEventArgs e)
        {
            var focusedElement = Keyboard.FocusedElement as UIElement;
            if (focusedElement is ComboBox || focusedElement is ComboBoxItem)
            {
                return;
            }

            // Same as Up: either Shift key is passed as the flag, and -1 means there is nothing to
            // scroll.
            var index = _viewModel.DownSelectChannel(Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift));
            if (index == -1)
            {
                return;
            }

			ScrollBothChannelLists(index);
			e.Handled = true;
		}

		private void ScrollIntoChannel(ItemsControl itemsControl)
        {
            // ContainerFromItem returns null when no container has been generated for the item,
            // for example when it is virtualized, and then nothing scrolls.
            var lastElement = itemsControl.ItemContainerGenerator.ContainerFromItem(itemsControl.Items[_lastSelectedIndex]) as FrameworkElement;
            if (lastElement != null)
            {
                lastElement.BringIntoView();
            }
        }
    }
}
