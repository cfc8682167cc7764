/*
 * Read-only status of one target: id, raw and friendly kind names, state, whether it is mandatory,
 * and its file details.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface ITargetDetails
    {
        string Id { get; }
        string OriginalKind { get; }
        string FriendlyKind { get; }
        string State { get; }
        bool IsMandatory { get; }
        IList< IFileDetails > FileDetailsCollection { get; }
    }
}
