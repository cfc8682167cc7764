/*
 * Read-only named set of encoding parameters; width, height, bit rates, GOP size and volume are
 * kept as strings, beside a video encoding profile.
 */
using ValvaVik.Media;

namespace ElreRia.Model.Interfaces
{
    public interface IDevicePreset
    {
        string Name { get; }
        string Width { get; }
        string Height { get; }
        string AudioBitRate { get; }
        string VideoBitRate { get; }
        string GopSize { get; }
        string Volume { get; }
        MVideoEncodingProfile VideoEncodingProfile { get; }
    }
}
