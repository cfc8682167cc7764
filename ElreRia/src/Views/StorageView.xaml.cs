/*
 * Code-behind for the storage view that keeps the StorageViewModel from the DataContext so a full
 * path box left empty can be refilled with the view model's current path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for StorageView.xaml
    /// </summary>
    public partial class StorageView
    {
        private StorageViewModel _storageViewModel;
        public StorageView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is StorageViewModel)
            {
                _storageViewModel = (StorageViewModel)DataContext;
            }
        }

        /// <summary>
        /// Empty text on leaving is replaced by FullPath, while any other text is kept.
        /// </summary>
        private void OnFullPathLostFocus(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(((TextBox)e.Source).Text))
            {
                ((TextBox)e.Source).Text = _storageViewModel.FullPath;
            }
        }
    }
}
