/*
 * Code-behind that adds a naming element through the cached NamingElementViewModel when the view
 * is double-clicked with the left button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaktionslogik für KeyValueMetadataNamingElementView.xaml
    /// </summary>
    public partial class KeyValueMetadataNamingElementView
    {
        /// <summary>
        /// Kept only when the new DataContext is a NamingElementViewModel.
        /// </summary>
        private NamingElementViewModel _namingElementViewModel;


        public KeyValueMetadataNamingElementView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var viewmodel = DataContext as NamingElementViewModel;
            if (viewmodel != null)
                _namingElementViewModel = viewmodel;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount is 2 on the second press of a double-click, so a single click does
            // nothing here.
            if (e.ClickCount == 2)
                _namingElementViewModel.AddNamingElement();
        }
    }
}
