/*
 * Details of one encoding of a clip: its id, raw and friendly kind names, and its targets.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IEncodingDetails
    {
        string Id { get; }
        string OriginalKind { get; }
        string FriendlyKind { get; }
        IList< ITargetDetails > TargetDetailsCollection { get; }
    }
}
