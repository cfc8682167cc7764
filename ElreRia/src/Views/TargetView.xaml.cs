/*
 * Code-behind for the target view that keeps the TargetViewModel from the DataContext and lets
 * Return or Escape in the wrapper name box end the edit.
 */
using System.Windows;
using ElreRia.ViewModels;
using System.Windows.Controls;
using System.Windows.Input;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for TargetView.xaml
    /// </summary>
    public partial class TargetView
    {
        private TargetViewModel _targetViewModel;
        public TargetView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is TargetViewModel)
            {
                _targetViewModel = (TargetViewModel)DataContext;
            }
        }
        private void OnWrapperNamePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Return) || (e.Key == Key.Escape))
            {
                // Clearing the focus scope's element and the keyboard focus ends the edit as a
                // click elsewhere would, and setting Handled stops the key from going further.
                DependencyObject scope = FocusManager.GetFocusScope((sender as DependencyObject));
                FocusManager.SetFocusedElement(scope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }
    }
}
