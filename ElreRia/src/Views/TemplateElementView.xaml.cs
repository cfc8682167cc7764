/*
 * Keeps the TemplateElementViewModel taken from the DataContext and switches it between editable
 * and locked as the template text box gains and loses focus. Return or Escape in the box tries to
 * pull focus away from it. The focus handlers use the cached view model unchecked, so a matching
 * DataContext must arrive first.
 */
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    ///    Interaction logic for TemplateElementView.xaml
    /// </summary>
    public partial class TemplateElementView : UserControl
    {
        /// <summary>
        /// Null until a TemplateElementViewModel is set as DataContext.
        /// </summary>
        private TemplateElementViewModel _viewModel;

        public TemplateElementView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // A DataContext of another type, or null, leaves the previous view model cached rather
            // than clearing it.
            var templateElementViewModel = DataContext as TemplateElementViewModel;
            if (templateElementViewModel != null)
            {
                _viewModel = templateElementViewModel;
            }
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Both keys move focus to the parent content control and then to this view, to take
            // keyboard focus off the text box; other keys pass through untouched.
            if (e.Key == Key.Return || e.Key == Key.Escape)
            {
                ((ContentControl)Parent).Focus();
                Focus();
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Pairs with MakeEditable below: each focus change flips the element's state.
            _viewModel.Lock();
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            _viewModel.MakeEditable();
        }
    }
}
