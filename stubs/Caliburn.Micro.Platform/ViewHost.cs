// Stand-in for the part of Caliburn.Micro's View.Model (WPF platform part of Caliburn.Micro, not served)
// that shows a view model's view inside a ContentControl.
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>
    /// Shows the view of the view model in its DataContext. The bootstrapper makes it the implicit data
    /// template of every <see cref="ViewAware"/>, so a ContentControl whose content is a view model
    /// shows that view model's view.
    /// </summary>
    public class ViewHost : ContentControl
    {
        /// <summary>
        /// Creates a host that follows its DataContext.
        /// </summary>
        public ViewHost()
        {
            IsTabStop = false;
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                Content = null;
                return;
            }

            var view = ViewLocator.LocateForModel(e.NewValue, null);
            // A view the view model has shown before may still sit in the host that showed it.
            if (view is FrameworkElement element && element.Parent is ContentControl oldHost && oldHost != this)
            {
                oldHost.Content = null;
            }

            ViewModelBinder.Bind(e.NewValue, view, null);
            Content = view;
        }
    }
}
