using ElreRia.Model;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// One entry of the general settings' recording speed list: the mode, stored as its number,
    /// and the text the list shows.
    /// </summary>
    public class ShowRecordingSpeedModeComboboxSelection
    {
        public ShowRecordingSpeedModeComboboxSelection(ShowRecordingSpeedMode mode, string description)
        {
            IntValue = (int)mode;
            Description = description;
        }

        /// <summary>
        /// The mode as the setting stores it.
        /// </summary>
        public int IntValue { get; }

        public string Description { get; }
    }
}
