/*
 * Pairs a ValvaVik.Media encoding kind with a display name.
 */
using ValvaVik.Media;

namespace ElreRia.Model.Interfaces
{
    public interface ICodec
    {
        MEncodingKind Kind { get; }
        string Name  { get; }
    }
}
