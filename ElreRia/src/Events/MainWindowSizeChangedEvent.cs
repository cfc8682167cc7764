/*
 * Empty event message; subscribers react to its type alone.
 */
namespace ElreRia.Events
{
    public class MainWindowSizeChangedEvent
    {
        public MainWindowSizeChangedEvent() { }
    }
}
