// Stand-in for Caliburn.Micro's ViewModelBinder (WPF platform part of Caliburn.Micro, not served):
// joins a view to its view model.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    /// <summary>
    /// Sets the view's DataContext, binds its named elements to the view model's members of the same name
    /// (once per view and view model) and attaches the view to the view model, so that the view model's <c>GetView()</c>,
    /// <c>OnViewAttached</c> and <c>OnViewLoaded</c> work.
    /// </summary>
    public static class ViewModelBinder
    {
        /// <summary>
        /// Binds the view to the view model for the context.
        /// </summary>
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            // A view shown again for the same view model keeps the conventions it has: bound twice, a
            // button would run its method twice per click.
            if (view is FrameworkElement element && element.ReadLocalValue(FrameworkElement.DataContextProperty) != viewModel)
            {
                element.DataContext = viewModel;
                BindNamedElements(viewModel, element);
            }

            if (viewModel is IViewAware viewAware)
            {
                viewAware.AttachView(view, context);
            }
        }

        /// <summary>
        /// The name conventions: a button named as a method calls it when clicked (and is enabled by the
        /// Can guard property of that name, if there is one); an element named as a property shows it
        /// (a toggle button's check, a text box's or text block's text, an items control's items, a
        /// content control's content), unless the view binds that itself.
        /// </summary>
        private static void BindNamedElements(object viewModel, FrameworkElement view)
        {
            var type = viewModel.GetType();
            foreach (var element in NamedElements(view))
            {
                var method = type.GetMethod(element.Name, Type.EmptyTypes);
                if (element is ButtonBase button && method != null)
                {
                    button.Click += (sender, e) => method.Invoke(viewModel, null);
                    if (type.GetProperties().Any(p => p.Name == "Can" + element.Name) && BindingOperations.GetBindingBase(button, UIElement.IsEnabledProperty) == null)
                    {
                        button.SetBinding(UIElement.IsEnabledProperty, new Binding("Can" + element.Name) { Mode = BindingMode.OneWay });
                    }

                    continue;
                }

                // First by name: a property that hides an inherited one stands twice.
                var property = type.GetProperties().FirstOrDefault(p => p.Name == element.Name);
                var target = element is ToggleButton ? ToggleButton.IsCheckedProperty
                    : element is TextBox ? TextBox.TextProperty
                    : element is TextBlock ? TextBlock.TextProperty
                    : element is ItemsControl ? ItemsControl.ItemsSourceProperty
                    : element is ContentControl ? ContentControl.ContentProperty
                    : null;
                if (property == null || target == null || BindingOperations.GetBindingBase(element, target) != null)
                {
                    continue;
                }

                var binding = new Binding(element.Name);
                if (property.GetSetMethod() == null)
                {
                    binding.Mode = BindingMode.OneWay;
                }

                element.SetBinding(target, binding);
            }
        }

        private static IEnumerable<FrameworkElement> NamedElements(DependencyObject parent)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is FrameworkElement element && !string.IsNullOrEmpty(element.Name))
                {
                    yield return element;
                }

                foreach (var named in NamedElements(child))
                {
                    yield return named;
                }
            }
        }
    }
}
