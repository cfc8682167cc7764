// Stand-in for ToastNotifications.Core.NotifierConfiguration (ToastNotifications, not served
// here): where, how long and on which dispatcher a notifier shows its messages.
using System.Windows.Threading;
using ToastNotifications.Lifetime;
using ToastNotifications.Position;

namespace ToastNotifications.Core
{
    /// <summary>
    /// The settings a <see cref="Notifier"/> is created with.
    /// </summary>
    public class NotifierConfiguration
    {
        /// <summary>
        /// Where the messages are shown.
        /// </summary>
        public ControlPositionProvider PositionProvider { get; set; }

        /// <summary>
        /// How long and how many messages stay shown.
        /// </summary>
        public TimeAndCountBasedLifetimeSupervisor LifetimeSupervisor { get; set; }

        /// <summary>
        /// The UI dispatcher the messages are shown on; the creating thread's when not set.
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Look of the message window.
        /// </summary>
        public DisplayOptions DisplayOptions { get; } = new DisplayOptions();
    }
}
