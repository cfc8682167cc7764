using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
    /// <summary>
    /// What a recorder reports for one encoding of a clip, with the targets it feeds.
    /// </summary>
    public class EncodingDetails : IEncodingDetails
    {
        public EncodingDetails(string id, string originalKind, string friendlyKind, IList<ITargetDetails> targetDetailsCollection)
        {
            Id = id;
            OriginalKind = originalKind;
            FriendlyKind = friendlyKind;
            TargetDetailsCollection = targetDetailsCollection;
        }

        public string Id { get; }
        public string OriginalKind { get; }
        public string FriendlyKind { get; }
        public IList<ITargetDetails> TargetDetailsCollection { get; }
    }
}
