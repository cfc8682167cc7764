using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Properties;
using ElreRia.Services;
using ElreRia.Utils;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;
using ElreRia.Views;
using log4net.Config;
using Microsoft.Win32;

namespace ElreRia
{
    /// <summary>
    /// Starts the program: configures the container and the log, shows the splash screen and the
    /// terms, then the shell.
    /// </summary>
    public class AppBootstrapper : BootstrapperBase
    {
        private static readonly Lazy<string> LazyControllerGuid = new Lazy<string>(ReadControllerGuid);

        private readonly SimpleContainer _container = new SimpleContainer();

        /// <summary>
        /// Set once the shell is shown; before that (terms declined) there are no channels to dispose.
        /// </summary>
        private bool _isShellDisplayed;

        /// <summary>
        /// Created by the application's resources (App.xaml).
        /// </summary>
        public AppBootstrapper()
        {
            Initialize();
        }

        /// <summary>
        /// This controller's id, lower-case "D" format: the owner of the storages it adds on the
        /// servers and its side of the server-storage connections in the database. It is Windows'
        /// id of this installation, so it stays the same from one start to the next.
        /// </summary>
        public static string ControllerGuid
        {
            get { return LazyControllerGuid.Value; }
        }

        /// <summary>
        /// The program's version as shown to the user, from the assembly version.
        /// </summary>
        public static string ControllerVersionLabel
        {
            get { return "Version " + typeof(AppBootstrapper).Assembly.GetName().Version; }
        }

        /// <summary>
        /// The main window (the shell's view), or null before it is shown.
        /// </summary>
        public static Window GetApplicationWindow()
        {
            return Application.Current.Windows.OfType<ShellView>().FirstOrDefault();
        }

        /// <summary>
        /// Starts a new instance of the program and shuts this one down.
        /// </summary>
        public static void RestartApplication()
        {
            Process.Start(Assembly.GetEntryAssembly().Location);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Registers each interface of the assembly that has exactly one implementing class: as a
        /// singleton if the interface carries [Singleton], else a new instance per request.
        /// </summary>
        public static void RegisterServices(SimpleContainer container, Assembly assembly)
        {
            var types = assembly.GetTypes();
            var classes = types
                .Where(type => type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition)
                .ToList();

            foreach (var service in types.Where(type => type.IsInterface && !type.IsGenericTypeDefinition))
            {
                var implementations = classes.Where(service.IsAssignableFrom).ToList();
                if (implementations.Count != 1)
                {
                    continue;
                }

                if (service.GetCustomAttribute<SingletonAttribute>() != null)
                {
                    container.RegisterSingleton(service, null, implementations[0]);
                }
                else
                {
                    container.RegisterPerRequest(service, null, implementations[0]);
                }
            }
        }

        protected override void Configure()
        {
            XmlConfigurator.Configure();
            AutoMapperConfiguration.RegisterMappings();

            _container.Singleton<IEventAggregator, EventAggregator>();
            _container.Singleton<IWindowManager, WindowManager>();
            RegisterServices(_container, typeof(AppBootstrapper).Assembly);
        }

        protected override object GetInstance(Type service, string key)
        {
            var instance = _container.GetInstance(service, key);
            if (instance == null)
            {
                throw new InvalidOperationException("Could not locate any instances of " + service + ".");
            }

            return instance;
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return _container.GetAllInstances(service, null);
        }

        protected override void BuildUp(object instance)
        {
            _container.BuildUp(instance);
        }

        protected override async void OnStartup(object sender, EventArgs e)
        {
            if (!Settings.Default.ShowTooltips)
            {
                TooltipManagerSingleton.Instance.HideTooltips();
            }

            var windowManager = _container.GetInstance<IWindowManager>();
            // The splash screen closes itself once the shell is active.
            await windowManager.ShowWindowAsync(new SplashScreenViewModel(_container.GetInstance<IEventAggregator>()));

            // Nothing stores DoNotShowAgain, so the terms are shown at every start; only Accept goes on.
            if (await windowManager.ShowDialogAsync(new LicenseViewModel(true)) != true)
            {
                Application.Current.Shutdown();
                return;
            }

            await DisplayRootViewForAsync<IShell>();
            _isShellDisplayed = true;
        }

        protected override void OnExit(object sender, EventArgs e)
        {
            _container.GetInstance<IEventAggregator>().PublishOnCurrentThreadAsync(new AppClosingEvent());

            // The channel view models run polling threads until they are disposed.
            if (_isShellDisplayed)
            {
                foreach (var channelViewModel in _container.GetInstance<IChannelManagerViewModel>().ChannelCollection)
                {
                    channelViewModel.Dispose();
                }
            }
        }

        private static string ReadControllerGuid()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var cryptographyKey = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
            {
                return Guid.Parse((string)cryptographyKey.GetValue("MachineGuid")).ToString("D");
            }
        }
    }
}
