/*
 * Caches the NamingElementViewModel from the DataContext and turns a double left click on the
 * control into a request to add a naming element; the click handler depends on the cache having
 * been filled by an earlier DataContext change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for NamingElementView.xaml
    /// </summary>
    public partial class NamingElementView : UserControl
    {
        private NamingElementViewModel _namingElementViewModel;

        public NamingElementView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var namingElementViewModel=DataContext as NamingElementViewModel;
            if (namingElementViewModel != null)
            {
                _namingElementViewModel = namingElementViewModel;
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount is 2 on the second press of a double click, so single clicks do nothing.
            if( e.ClickCount == 2 )
            {
                _namingElementViewModel.AddNamingElement();
            }
        }
    }
}
