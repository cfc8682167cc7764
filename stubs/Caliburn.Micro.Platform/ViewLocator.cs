// Stand-in for Caliburn.Micro's ViewLocator (WPF platform part of Caliburn.Micro, not served):
// finds the view of a view model by the naming convention.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>
    /// Maps <c>App.ViewModels[.Sub].FooViewModel</c> to <c>App.Views[.Sub].FooView</c> in the view model's assembly.
    /// </summary>
    public static class ViewLocator
    {
        /// <summary>
        /// Returns the view that the view model gives for the context (a <c>GetView(context)</c> override,
        /// or the view attached before), else a new instance of the view type found by name; a window is
        /// never reused, as a closed window can't be shown again.
        /// </summary>
        public static UIElement LocateForModel(object model, object context)
        {
            if (model is IViewAware viewAware && viewAware.GetView(context) is UIElement view && !(view is Window))
            {
                return view;
            }

            var viewType = LocateTypeForModelType(model.GetType());
            if (viewType == null)
            {
                return new TextBlock { Text = "Cannot find view for " + model.GetType() + "." };
            }

            return (UIElement)Activator.CreateInstance(viewType);
        }

        /// <summary>
        /// The view type for a view model type, or null if the view model's assembly has none.
        /// </summary>
        public static Type LocateTypeForModelType(Type modelType)
        {
            var name = modelType.FullName;
            if (name == null || !name.EndsWith("ViewModel", StringComparison.Ordinal))
            {
                return null;
            }

            var viewName = name.Substring(0, name.Length - "Model".Length).Replace(".ViewModels.", ".Views.");
            var viewType = modelType.Assembly.GetType(viewName);
            return viewType != null && typeof(UIElement).IsAssignableFrom(viewType) ? viewType : null;
        }
    }
}
