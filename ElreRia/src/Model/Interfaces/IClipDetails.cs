/*
 * Read-only view of one clip, by id and name, with a list of encoding details.
 */
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IClipDetails
    {
        string ClipId { get; }
        string ClipName { get; }
        IList< IEncodingDetails > EncodingDetailsCollection { get; }
    }
}
