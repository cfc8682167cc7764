/*
 * Code-behind for the server settings view that keeps the ServerViewModel taken from the
 * DataContext and uses it to refill the address and name boxes when they are left empty. Pressing
 * Return or Escape in either box drops keyboard focus, which ends the edit and raises the matching
 * LostFocus handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for ServerView.xaml
    /// </summary>
    public partial class ServerView
    {
        /// <summary>
        /// Set only when the DataContext is a ServerViewModel, and read by both LostFocus handlers.
        /// </summary>
        private ServerViewModel _serverViewModel;
        public ServerView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is ServerViewModel)
            {
                _serverViewModel = (ServerViewModel)DataContext;
            }
        }
        /// <summary>
        /// A box left empty is reset to the view model's ServerAddress, so clearing the field shows
        /// the current value again; any non-empty text is left unchanged.
        /// </summary>
        private void OnServerAddressLostFocus(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(((TextBox)e.Source).Text))
            {
                ((TextBox)e.Source).Text = _serverViewModel.ServerAddress;
            }
        }
        private void OnServerAddressPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Return) || (e.Key == Key.Escape))
            {
                // Clearing the scope's focused element and the keyboard focus ends the edit as a
                // click elsewhere would, and setting Handled stops the key from going further.
                DependencyObject scope = FocusManager.GetFocusScope((sender as DependencyObject)); 
                FocusManager.SetFocusedElement(scope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
            if (e.Key == Key.Space)
            {
                // IP address cannot have spaces.
                // But we need to prevent the screen from scrolling down when pressing space
                e.Handled = true;
            }
        }
        private void OnNamePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Return) || (e.Key == Key.Escape))
            {
                DependencyObject scope = FocusManager.GetFocusScope((sender as DependencyObject));
                FocusManager.SetFocusedElement(scope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Follows the same rule as the address box: empty text is replaced by the view model's
        /// Name.
        /// </summary>
        private void OnNameLostFocus(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(((TextBox)e.Source).Text))
            {
                ((TextBox)e.Source).Text = _serverViewModel.Name;
            }
        }
    }
}
