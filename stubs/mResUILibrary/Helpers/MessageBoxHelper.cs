// Stand-in for mResUILibrary.Helpers.MessageBoxHelper (in-house UI library, not available):
// shows message boxes and returns the user's answer.
using System;
using System.Linq;
using System.Windows;
using mResUILibrary.Controls;

namespace mResUILibrary.Helpers
{
    /// <summary>
    /// Shows modal message boxes over the active window of the application and returns the
    /// button the user pressed. Calls from other threads are run on the application's UI thread.
    /// </summary>
    public static class MessageBoxHelper
    {
        /// <summary>
        /// Shows an error with an OK button.
        /// </summary>
        public static MessageBoxResult ShowError(string message)
        {
            return Show(message, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Shows a warning with an OK button.
        /// </summary>
        public static MessageBoxResult ShowWarning(string message)
        {
            return Show(message, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Shows a message with the given icon and an OK button.
        /// </summary>
        public static MessageBoxResult ShowOk(string message, MessageBoxImage image)
        {
            return Show(message, MessageBoxButton.OK, image);
        }

        /// <summary>
        /// Asks a question with Yes, No and Cancel buttons.
        /// </summary>
        public static MessageBoxResult ShowYesNoCancel(string message, MessageBoxImage image)
        {
            return Show(message, MessageBoxButton.YesNoCancel, image);
        }

        /// <summary>
        /// Asks a question with three buttons labelled by the caller; they answer Yes, No and
        /// Cancel in that order. Closing the window without a button answers None.
        /// </summary>
        public static MessageBoxResult ShowYesNoCancel(string message, MessageBoxImage image, string yesText, string noText, string cancelText)
        {
            return OnUiThread(() =>
            {
                var window = CreateYesNoCancelPrompt(message, image, yesText, noText, cancelText);
                window.ShowDialog();
                return window.Result;
            });
        }

        /// <summary>
        /// Asks whether the named entity of the given type is to be deleted (Yes or No).
        /// </summary>
        public static MessageBoxResult PromptDeleteEntity(string entityTypeName, string entityName)
        {
            return Show($"Do you want to delete {entityTypeName} \"{entityName}\"?", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        /// <summary>
        /// Creates, without showing it, a message box with three buttons labelled by the caller;
        /// they answer Yes, No and Cancel in that order.
        /// </summary>
        public static MessageBoxWindow CreateYesNoCancelPrompt(string message, MessageBoxImage image, string yesText, string noText, string cancelText)
        {
            return new MessageBoxWindow(message, image, yesText, noText, cancelText);
        }

        private static MessageBoxResult Show(string message, MessageBoxButton button, MessageBoxImage image)
        {
            return OnUiThread(() =>
            {
                var caption = MessageBoxCaption.For(image);
                var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive);
                return owner != null
                    ? MessageBox.Show(owner, message, caption, button, image)
                    : MessageBox.Show(message, caption, button, image);
            });
        }

        private static MessageBoxResult OnUiThread(Func<MessageBoxResult> show)
        {
            var application = Application.Current;
            if (application == null || application.Dispatcher.CheckAccess())
            {
                return show();
            }

            return application.Dispatcher.Invoke(show);
        }
    }
}
