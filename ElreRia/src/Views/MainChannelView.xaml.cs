/*
 * Switches the main screen between the channel manager and the settings by toggling the visibility
 * of two content elements. It follows the view model's IsChannelManagerActive flag. The view
 * listens to PropertyChanged on whatever DataContext it gets, moves that subscription whenever the
 * DataContext changes, and shows the matching screen again on each change of the flag.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ElreRia.Model;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// The main screen: the toolbar, the notifications panel, and either the channel manager or the
    /// settings, as the view model's IsChannelManagerActive says.
    /// </summary>
    public partial class MainChannelView : UserControl
    {
        public MainChannelView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unhooking the old view model stops it from switching this view after it is replaced.
            if (e.OldValue is INotifyPropertyChanged oldViewModel)
            {
                oldViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            if (e.NewValue is INotifyPropertyChanged newViewModel)
            {
                newViewModel.PropertyChanged += OnViewModelPropertyChanged;
            }

            // Applied at once so the screen matches the new view model without waiting for a
            // property change.
            ShowActiveScreen();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MainChannelViewModel.IsChannelManagerActive))
            {
                ShowActiveScreen();
            }
        }

        private void ShowActiveScreen()
        {
            // Without a MainChannelViewModel in DataContext, the channel manager is shown by
            // default.
            var isChannelManagerActive = (DataContext as MainChannelViewModel)?.IsChannelManagerActive ?? true;
            ChannelManagerContent.Visibility = isChannelManagerActive ? Visibility.Visible : Visibility.Collapsed;
            SettingsContent.Visibility = isChannelManagerActive ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// A group button selects the channels of its group.
        /// </summary>
        private void OnGroupClick(object sender, RoutedEventArgs e)
        {
            ((MainChannelViewModel)DataContext).GroupClick((Group)((FrameworkElement)sender).DataContext);
        }
    }
}
