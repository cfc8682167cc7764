/*
 * Code-behind for the template channel view that keeps the DataContext as a
 * TemplateChannelViewModel when it is one.
 */
using System.Windows;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for TemplateChannelView.xaml
    /// </summary>
    public partial class TemplateChannelView
    {
        private TemplateChannelViewModel _viewModel;
        
        public TemplateChannelView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (DataContext is TemplateChannelViewModel)
            {
                // The type check above means this cast never yields null.
                _viewModel = DataContext as TemplateChannelViewModel;
            }
        }
    }
}
