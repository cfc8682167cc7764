namespace ElreRia.Model
{
    /// <summary>
    /// The naming scheme for wild recordings, which are not named by a channel's clip naming.
    /// </summary>
    public class WildRecordNaming : BaseNaming<WildRecordElement>
    {
        /// <summary>
        /// The naming text: its template elements joined, empty while it has none.
        /// </summary>
        public override string ToString()
        {
            return string.Join(string.Empty, GetTemplateCollection());
        }
    }
}
