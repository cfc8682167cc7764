using System.Runtime.InteropServices;

namespace ValvaVik.IO
{
    /// <summary>
    /// A readable byte source. A bounded source is valid only between an initial and a final
    /// position; requires_bounded_info tells the reader whether it must give those bounds first.
    /// </summary>
    public abstract class MAbstractSource
    {
        /// <summary>
        /// The current position in the underlying stream.
        /// </summary>
        public abstract ulong absolute_offset();

        /// <summary>
        /// Reads up to size bytes from the current position.
        /// </summary>
        public abstract byte[] read(ulong size);

        /// <summary>
        /// The number of bytes left after the current position.
        /// </summary>
        public abstract ulong remaining();

        /// <summary>
        /// Moves to position, counted from the start.
        /// </summary>
        public abstract void seek(ulong position);

        [return: MarshalAs(UnmanagedType.U1)]
        public abstract bool requires_bounded_info();

        public abstract void bounded_info([MarshalAs(UnmanagedType.U1)] bool valid_info, ulong initial_position, ulong final_position);
    }
}
