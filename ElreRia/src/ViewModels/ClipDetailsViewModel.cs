/*
 * Shows the details of one clip in a closable screen. The constructor wraps each encoding-details
 * entry in its own EncodingDetailsViewModel and titles the screen with the clip name, and
 * CloseClipDetails closes the screen.
 */
using Caliburn.Micro;
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels.Player;

namespace ElreRia.ViewModels
{
    public sealed class ClipDetailsViewModel : Screen
    {
        #region Constructors

        public ClipDetailsViewModel(IClipDetails clipDetails)
        {
            ClipDetails = clipDetails;
            EncodingDetailsCollection = new BindableCollection<EncodingDetailsViewModel>();

            foreach (IEncodingDetails encodingDetails in clipDetails.EncodingDetailsCollection)
            {
                EncodingDetailsCollection.Add(new EncodingDetailsViewModel(encodingDetails));
            }

            DisplayName = string.Format("Clip Details for {0}", ClipDetails.ClipName);
        }

        #endregion

        #region Methods

        public void CloseClipDetails()
        {
            // Passes true as the dialog result to TryCloseAsync and does not await the returned
            // task.
            TryCloseAsync(true);
        }

        #endregion

        #region Properties

        public IClipDetails ClipDetails { get; private set; }
        public BindableCollection<EncodingDetailsViewModel> EncodingDetailsCollection { get; private set; }

        #endregion
    }
}
