namespace ElreRia.Model
{
    /// <summary>
    /// The naming scheme for wild recordings, which are not named by a channel's clip naming.
    /// </summary>
    public class WildRecordNaming : BaseNaming<WildRecordElement>
    {
    }
}
