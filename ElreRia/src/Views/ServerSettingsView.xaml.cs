/*
 * Passes the clip naming picked in a combo box to the view model's ApplyClipnamingToAll, then
 * clears the selection so the box acts as a one-shot picker.
 */
using System.Windows;
using System.Windows.Controls;
using ElreRia.Model;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for ServerSettingsView.xaml
    /// </summary>
    public partial class ServerSettingsView
    {
        private ServerSettingsViewModel _viewModel;

        public ServerSettingsView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext as ServerSettingsViewModel != null)
            {
                _viewModel = (ServerSettingsViewModel)DataContext;
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Resetting SelectedIndex to -1 raises SelectionChanged again with no added items,
                // which this check skips; the reset also lets the same entry be picked again.
                // Exceptions are discarded.
                if (e.AddedItems.Count > 0) {
                    _viewModel.ApplyClipnamingToAll((Clipnaming) e.AddedItems[0]);
                }

                ((ComboBox)e.OriginalSource).SelectedIndex = -1;
            }
            catch
            {
            }
        }
    }
}
