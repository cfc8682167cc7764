// Stand-in for Caliburn.Micro's WindowManager (WPF platform part of Caliburn.Micro, not served):
// creates the window of a view model, binds it, activates the view model and deactivates it on close.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace Caliburn.Micro
{
    /// <summary>
    /// Shows view models in windows: the located view is used as the window when it is one,
    /// otherwise it becomes the content of a new window.
    /// </summary>
    public class WindowManager : IWindowManager
    {
        private static readonly List<Window> OpenDialogs = new List<Window>();

        /// <inheritdoc />
        public bool? ShowDialog(object rootModel, object context = null)
        {
            var window = CreateWindow(rootModel, true, context);
            // Screens activate synchronously, so the view model is active before the dialog shows.
            (rootModel as IActivate)?.ActivateAsync(CancellationToken.None);
            return ShowModal(window);
        }

        /// <inheritdoc />
        public async Task<bool?> ShowDialogAsync(object rootModel, object context = null)
        {
            var window = CreateWindow(rootModel, true, context);
            if (rootModel is IActivate activate)
            {
                await activate.ActivateAsync(CancellationToken.None);
            }

            return ShowModal(window);
        }

        /// <inheritdoc />
        public async Task ShowWindowAsync(object rootModel, object context = null)
        {
            var window = CreateWindow(rootModel, false, context);
            if (rootModel is IActivate activate)
            {
                await activate.ActivateAsync(CancellationToken.None);
            }

            window.Show();
        }

        /// <summary>
        /// True while the window is shown as a modal dialog by this window manager.
        /// </summary>
        internal static bool IsShownAsDialog(Window window)
        {
            return OpenDialogs.Contains(window);
        }

        /// <summary>
        /// Locates the view, wraps it in a window when needed, binds the window to the view model and
        /// deactivates (closes) the view model when the window closes.
        /// </summary>
        protected virtual Window CreateWindow(object rootModel, bool isDialog, object context)
        {
            var view = ViewLocator.LocateForModel(rootModel, context);
            var window = view as Window ?? new Window
            {
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            if (isDialog)
            {
                var owner = InferOwnerOf(window);
                if (owner != null)
                {
                    window.Owner = owner;
                }
            }

            if (rootModel is IHaveDisplayName && BindingOperations.GetBinding(window, Window.TitleProperty) == null)
            {
                window.SetBinding(Window.TitleProperty, new Binding(nameof(IHaveDisplayName.DisplayName)) { Mode = BindingMode.OneWay });
            }

            ViewModelBinder.Bind(rootModel, window, context);

            window.Closed += async (sender, args) =>
            {
                if (rootModel is IDeactivate deactivate)
                {
                    await deactivate.DeactivateAsync(true, CancellationToken.None);
                }
            };

            return window;
        }

        private static bool? ShowModal(Window window)
        {
            OpenDialogs.Add(window);
            try
            {
                return window.ShowDialog();
            }
            finally
            {
                OpenDialogs.Remove(window);
            }
        }

        private static Window InferOwnerOf(Window window)
        {
            var application = Application.Current;
            if (application == null)
            {
                return null;
            }

            var active = application.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive);
            if (active == null && application.MainWindow != null && application.MainWindow.IsVisible)
            {
                active = application.MainWindow;
            }

            return active == window ? null : active;
        }
    }
}
