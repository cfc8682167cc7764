// Part of the stand-in for the in-house mResUILibrary (not available): the title of a message box.
using System.Windows;

namespace mResUILibrary.Controls
{
    /// <summary>
    /// Title of a message box, chosen by its icon.
    /// </summary>
    internal static class MessageBoxCaption
    {
        public static string For(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error:
                    return "Error";
                case MessageBoxImage.Warning:
                    return "Warning";
                case MessageBoxImage.Question:
                    return "Question";
                case MessageBoxImage.Information:
                    return "Information";
                default:
                    return string.Empty;
            }
        }
    }
}
