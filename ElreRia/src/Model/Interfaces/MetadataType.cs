/*
 * Kinds of value a naming element can hold, from codec, wrapper, profile and channel names to
 * scene, take, time, date and user entries.
 */
namespace ElreRia.Model.Interfaces
{
    public enum MetadataType
    {
        /// <summary>
        /// None is the first member, so it is the value 0 an unset field defaults to.
        /// </summary>
        None,
        CodecName,
        WrapperName,
        RecordProfileName,
        ChannelName,
        AppendPath,
        Act,
        Take,
        Scene,
        Iso,
        Cam,
        Time,
        Date,
        TapeName,
        GenericLabel,
        UserCreated,
        Uuid,
        Separator,
        ClipStartTimecode,
        CameraClipName,
        UserAssigned
    };
}
