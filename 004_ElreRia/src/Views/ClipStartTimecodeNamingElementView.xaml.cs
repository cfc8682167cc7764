using ElreRia.ViewModels;

namespace ElreRia.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    ///    Interaction logic for ClipStartTimecodeNamingElementView.xaml
    /// </summary>
    public partial class ClipStartTimecodeNamingElementView : UserControl
    {
        private NamingElementViewModel _namingElementViewModel;

        public ClipStartTimecodeNamingElementView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// A double click adds the element to the template, as on the other palette elements.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                _namingElementViewModel.AddNamingElement();
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var namingElementViewModel = DataContext as NamingElementViewModel;
            if (namingElementViewModel != null)
            {
                _namingElementViewModel = namingElementViewModel;
            }
        }
    }
}
