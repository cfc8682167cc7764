/*
 * Presents one encoding's details: a codec caption and one child view model per target detail,
 * built once when the object is constructed.
 */
namespace ElreRia.ViewModels
{
    using Caliburn.Micro;

    using Model.Interfaces;

    public class EncodingDetailsViewModel : Screen
    {
        public IEncodingDetails EncodingDetails { get; private set; }

        public BindableCollection<TargetDetailsViewModel> TargetDetailsCollection { get; set; }

        public string CodecKind
        {
            // For example, Id 5 with FriendlyKind "Video" gives "Codec: 5 (video)".
            get { return string.Format("Codec: {0} ({1})", EncodingDetails.Id, EncodingDetails.FriendlyKind.ToLower()); }
        }

        public EncodingDetailsViewModel(IEncodingDetails encodingDetails)
        {
            EncodingDetails = encodingDetails;

            TargetDetailsCollection = new BindableCollection<TargetDetailsViewModel>();
            // Wraps each entry once; later changes to the source collection are not reflected.
            foreach (var targetDetails in EncodingDetails.TargetDetailsCollection)
            {
                TargetDetailsCollection.Add(new TargetDetailsViewModel(targetDetails));
            }
        }
    }
}
