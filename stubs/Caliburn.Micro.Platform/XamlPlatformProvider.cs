// Stand-in for Caliburn.Micro's XamlPlatformProvider (WPF platform part of Caliburn.Micro, not served):
// runs work on WPF's dispatcher and closes views for Screen.TryCloseAsync.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    /// <summary>
    /// The platform provider for WPF: the UI thread is the one whose dispatcher created the provider.
    /// </summary>
    public class XamlPlatformProvider : IPlatformProvider
    {
        private readonly Dispatcher _dispatcher;

        /// <summary>
        /// Creates a provider for the calling thread's dispatcher.
        /// </summary>
        public XamlPlatformProvider()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <inheritdoc />
        public bool InDesignMode
        {
            get { return DesignerProperties.GetIsInDesignMode(new DependencyObject()); }
        }

        /// <inheritdoc />
        public bool PropertyChangeNotificationsOnUIThread
        {
            get { return true; }
        }

        /// <inheritdoc />
        public void BeginOnUIThread(Action action)
        {
            _dispatcher.BeginInvoke(action);
        }

        /// <inheritdoc />
        public Task OnUIThreadAsync(Func<Task> action)
        {
            if (_dispatcher.CheckAccess())
            {
                return action();
            }

            return _dispatcher.InvokeAsync(action).Task.Unwrap();
        }

        /// <inheritdoc />
        public void OnUIThread(Action action)
        {
            if (_dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                _dispatcher.Invoke(action);
            }
        }

        /// <inheritdoc />
        public object GetFirstNonGeneratedView(object view)
        {
            return view;
        }

        /// <inheritdoc />
        public void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element))
            {
                return;
            }

            if (element.IsLoaded)
            {
                handler(element);
                return;
            }

            RoutedEventHandler loaded = null;
            loaded = (sender, args) =>
            {
                element.Loaded -= loaded;
                handler(element);
            };
            element.Loaded += loaded;
        }

        /// <inheritdoc />
        public void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element))
            {
                return;
            }

            EventHandler layoutUpdated = null;
            layoutUpdated = (sender, args) =>
            {
                element.LayoutUpdated -= layoutUpdated;
                handler(element);
            };
            element.LayoutUpdated += layoutUpdated;
        }

        /// <summary>
        /// Closes the window that shows the view model: a dialog gets the dialog result, which ends
        /// its ShowDialog; a window that is not modal is closed.
        /// </summary>
        public Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            foreach (var view in views)
            {
                if (!(view is Window window))
                {
                    continue;
                }

                return cancellationToken =>
                {
                    if (dialogResult != null && WindowManager.IsShownAsDialog(window))
                    {
                        window.DialogResult = dialogResult;
                    }
                    else
                    {
                        window.Close();
                    }

                    return Task.CompletedTask;
                };
            }

            return cancellationToken => Task.CompletedTask;
        }
    }
}
