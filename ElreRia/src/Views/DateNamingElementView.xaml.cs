/*
 * Code-behind for a user control that asks its view model to add a naming element when the control
 * is double-clicked. It keeps a typed reference to that view model, which is updated whenever the
 * data context changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    ///     Interaction logic for DateNamingElementView.xaml
    /// </summary>
    public partial class DateNamingElementView : UserControl
    {
        /// <summary>
        /// Holds the last data context that was a NamingElementViewModel; a context of another type
        /// leaves it unchanged.
        /// </summary>
        private NamingElementViewModel _namingElementViewModel;

        public DateNamingElementView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only an exact double click counts; a third click in a row reports ClickCount 3 and
            // adds nothing.
            if (e.ClickCount == 2)
            {
                _namingElementViewModel.AddNamingElement();
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            NamingElementViewModel theViewModel = DataContext as NamingElementViewModel;
            if (theViewModel != null)
            {
                _namingElementViewModel = theViewModel;
            }
        }
    }
}
