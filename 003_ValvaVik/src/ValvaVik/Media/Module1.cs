namespace ValvaVik.Media
{
    /// <summary>
    /// The module's global functions on a native XMLCreator, which they take as their first
    /// argument.
    /// </summary>
    internal static unsafe class Module1
    {
        /// save
        internal static void ng(XMLCreator* creator)
        {
            State(creator).Save();
        }

        /// preserve_relation_in_source_id
        internal static void nh(XMLCreator* creator, bool value)
        {
            State(creator).PreserveRelationInSourceId = value;
        }

        /// preserve_relation_in_clip_id
        internal static void ni(XMLCreator* creator, bool value)
        {
            State(creator).PreserveRelationInClipId = value;
        }

        /// ignore_field_phase_in_timecode
        internal static void nk(XMLCreator* creator)
        {
            State(creator).IgnoreFieldPhaseInTimecode = true;
        }

        /// update_duration
        internal static void nn(XMLCreator* creator, ulong duration)
        {
            State(creator).Duration = duration;
        }

        /// override_start_timecode; the timecode constructor refuses a rate of 0 or drop frame at a
        /// rate that has none.
        internal static void no(XMLCreator* creator, ushort rounded_frame_rate, long frame_count, bool drop_frame)
        {
            State(creator).StartTimecode = new MTimecode(rounded_frame_rate, frame_count, drop_frame);
        }

        private static XMLCreatorState State(XMLCreator* creator)
        {
            return Memory.NativeObject.State<XMLCreatorState>(creator);
        }
    }
}
