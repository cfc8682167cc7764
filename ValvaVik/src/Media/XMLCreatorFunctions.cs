namespace ValvaVik.Media
{
    /// <summary>
    /// The module's global functions on a native XMLCreator, which they take as their first
    /// argument.
    /// </summary>
    internal static unsafe class XMLCreatorFunctions
    {
        internal static void save(XMLCreator* creator)
        {
            State(creator).Save();
        }

        internal static void preserve_relation_in_source_id(XMLCreator* creator, bool value)
        {
            State(creator).PreserveRelationInSourceId = value;
        }

        internal static void preserve_relation_in_clip_id(XMLCreator* creator, bool value)
        {
            State(creator).PreserveRelationInClipId = value;
        }

        internal static void ignore_field_phase_in_timecode(XMLCreator* creator)
        {
            State(creator).IgnoreFieldPhaseInTimecode = true;
        }

        internal static void update_duration(XMLCreator* creator, ulong duration)
        {
            State(creator).Duration = duration;
        }

        /// The timecode constructor refuses a rate of 0 or drop frame at a rate that has none.
        internal static void override_start_timecode(XMLCreator* creator, ushort rounded_frame_rate, long frame_count, bool drop_frame)
        {
            State(creator).StartTimecode = new MTimecode(rounded_frame_rate, frame_count, drop_frame);
        }

        private static XMLCreatorState State(XMLCreator* creator)
        {
            return Memory.NativeObject.State<XMLCreatorState>(creator);
        }
    }
}
