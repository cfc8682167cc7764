// Stand-in for the NDI SDK's .NET wrapper (NewTek.NDI), which needs a native Windows library and
// can't be had. It only names a source; nothing here finds or receives a stream.

namespace NewTek.NDI
{
    /// <summary>
    /// An NDI source, known by its name ("MACHINE (STREAM)").
    /// </summary>
    public class Source
    {
        public Source(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
