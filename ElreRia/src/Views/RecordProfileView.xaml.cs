/*
 * Edits a record profile's name: Return or Escape ends editing by clearing keyboard focus, and a
 * name left empty when focus is lost is refilled from the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for RecordProfileView.xaml
    /// </summary>
    public partial class RecordProfileView
    {
        private RecordProfileViewModel _recordProfileViewModel;

        public RecordProfileView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnNamePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Escape)
            {
                // Setting the scope's focused element to null and clearing keyboard focus makes
                // the text box lose focus, which raises its LostFocus event.
                var scope = FocusManager.GetFocusScope(sender as DependencyObject);
                FocusManager.SetFocusedElement(scope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }

        private void OnNameLostFocus(object sender, RoutedEventArgs e)
        {
            // A blank box, for example one with all its text deleted, is refilled with
            // _recordProfileViewModel.Name; any non-empty text is kept.
            if (string.IsNullOrEmpty(((TextBox) e.Source).Text))
            {
                ((TextBox) e.Source).Text = _recordProfileViewModel.Name;
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext as RecordProfileViewModel != null)
            {
                _recordProfileViewModel = (RecordProfileViewModel)DataContext;
            }
        }
    }
}
