using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
    /// <summary>
    /// What a recorder reports for one clip: its encodings, in the order of the tiers it was
    /// configured with.
    /// </summary>
    public class ClipDetails : IClipDetails
    {
        public ClipDetails(string clipId, string clipName, IList<IEncodingDetails> encodingDetailsCollection)
        {
            ClipId = clipId;
            ClipName = clipName;
            EncodingDetailsCollection = encodingDetailsCollection;
        }

        public string ClipId { get; }
        public string ClipName { get; }
        public IList<IEncodingDetails> EncodingDetailsCollection { get; }
    }
}
