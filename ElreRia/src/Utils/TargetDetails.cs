using System.Collections.Generic;
using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
    /// <summary>
    /// What a recorder reports for one target of a clip: its kind, its state ("running",
    /// "finished", "failed"...) and the files it wrote.
    /// </summary>
    public class TargetDetails : ITargetDetails
    {
        public TargetDetails(string id, string originalKind, string friendlyKind, string state, bool isMandatory, IList<IFileDetails> fileDetailsCollection)
        {
            Id = id;
            OriginalKind = originalKind;
            FriendlyKind = friendlyKind;
            State = state;
            IsMandatory = isMandatory;
            FileDetailsCollection = fileDetailsCollection;
        }

        public string Id { get; }
        public string OriginalKind { get; }
        public string FriendlyKind { get; }
        public string State { get; }
        public bool IsMandatory { get; }
        public IList<IFileDetails> FileDetailsCollection { get; }
    }
}
