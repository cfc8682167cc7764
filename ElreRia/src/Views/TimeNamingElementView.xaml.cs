/*
 * Caches the NamingElementViewModel from the DataContext and asks it to add a naming element when
 * the user double-clicks this view with the left button.
 */
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    ///    Interaction logic for TimeNamingElementView.xaml
    /// </summary>
    public partial class TimeNamingElementView : UserControl
    {
        /// <summary>
        /// Null until a NamingElementViewModel arrives; the click handler uses it unchecked.
        /// </summary>
        private NamingElementViewModel _namingElementViewModel;

        public TimeNamingElementView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a click count of exactly 2 adds: a single click does nothing, and the third
            // press of a triple click has a count of 3, so it adds nothing more.
            if (e.ClickCount == 2)
            {
                _namingElementViewModel.AddNamingElement();
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Other DataContext types keep the previously cached view model.
            var namingElementViewModel = DataContext as NamingElementViewModel;
            if (namingElementViewModel != null)
            {
                _namingElementViewModel = namingElementViewModel;
            }
        }
    }
}
