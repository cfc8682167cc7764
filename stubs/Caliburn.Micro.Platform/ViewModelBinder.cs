// Stand-in for Caliburn.Micro's ViewModelBinder (WPF platform part of Caliburn.Micro, not served):
// joins a view to its view model.
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>
    /// Sets the view's DataContext and attaches the view to the view model, so that the view model's
    /// <c>GetView()</c>, <c>OnViewAttached</c> and <c>OnViewLoaded</c> work.
    /// </summary>
    public static class ViewModelBinder
    {
        /// <summary>
        /// Binds the view to the view model for the context.
        /// </summary>
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
            }

            if (viewModel is IViewAware viewAware)
            {
                viewAware.AttachView(view, context);
            }
        }
    }
}
