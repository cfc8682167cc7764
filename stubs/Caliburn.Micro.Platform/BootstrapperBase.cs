// Stand-in for Caliburn.Micro's BootstrapperBase (WPF platform part of Caliburn.Micro, not served):
// wires IoC and the WPF platform provider to the application and shows the root view model.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>
    /// Base of the application's bootstrapper: <see cref="Initialize"/> sets up the platform, IoC and
    /// <see cref="Configure"/>, and forwards the application's start and exit.
    /// </summary>
    public abstract class BootstrapperBase
    {
        private bool _isInitialized;

        /// <summary>
        /// Sets the platform provider and IoC, hooks the application's Startup and Exit and calls
        /// <see cref="Configure"/>; only the first call does anything.
        /// </summary>
        public void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;
            PlatformProvider.Current = new XamlPlatformProvider();
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;

            var application = Application.Current;
            if (application != null)
            {
                application.Startup += (sender, e) =>
                {
                    // Every view model that a ContentControl shows gets its view (see ViewHost).
                    application.Resources[new DataTemplateKey(typeof(ViewAware))] =
                        new DataTemplate(typeof(ViewAware)) { VisualTree = new FrameworkElementFactory(typeof(ViewHost)) };
                    OnStartup(sender, e);
                };
                application.Exit += (sender, e) => OnExit(sender, e);
            }

            Configure();
        }

        /// <summary>
        /// Configures the container.
        /// </summary>
        protected virtual void Configure()
        {
        }

        /// <summary>
        /// Runs when the application starts.
        /// </summary>
        protected virtual void OnStartup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the application exits.
        /// </summary>
        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gives the instance of a service; IoC.GetInstance calls it.
        /// </summary>
        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        /// <summary>
        /// Gives all instances of a service; IoC.GetAllInstances calls it.
        /// </summary>
        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        /// <summary>
        /// Injects the properties of an instance; IoC.BuildUp calls it.
        /// </summary>
        protected virtual void BuildUp(object instance)
        {
        }

        /// <summary>
        /// Shows the view model of the type that IoC gives for <typeparamref name="TViewModel"/> in the
        /// application's main window.
        /// </summary>
        protected Task DisplayRootViewForAsync<TViewModel>()
        {
            return DisplayRootViewForAsync(typeof(TViewModel));
        }

        /// <summary>
        /// Shows the view model that IoC gives for the type in a window that becomes the application's
        /// main window (before it loads, so the view model's OnViewLoaded finds it there).
        /// </summary>
        protected Task DisplayRootViewForAsync(Type viewModelType)
        {
            var windowManager = IoC.Get<IWindowManager>();
            var rootModel = IoC.GetInstance(viewModelType, null);
            if (rootModel is IViewAware viewAware)
            {
                viewAware.ViewAttached += (sender, e) =>
                {
                    if (e.View is Window window)
                    {
                        Application.Current.MainWindow = window;
                    }
                };
            }

            return windowManager.ShowWindowAsync(rootModel);
        }
    }
}
