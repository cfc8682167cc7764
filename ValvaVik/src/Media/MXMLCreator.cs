/*
 * Wraps native XML-creator, encoder-provider and configurator objects behind managed classes that
 * other .NET code can call. MXMLCreator owns its native creator through an XmlCreatorHandle. Its
 * constructor builds the creator from a file name, and each of its operation methods passes the
 * handle's pointer to the matching XMLCreatorFunctions call. Dispose resets the handle and then
 * disposes it. The provider and configurator classes keep the raw native pointers handed to their
 * constructors, and the audio configurator reads and writes fields of the state attached to its
 * pointer. Calls that reach native memory end with GC.KeepAlive(this), so the wrapper stays
 * reachable until the native work returns.
 */
using System;
using System.Runtime;
using msclr.interop;

namespace ValvaVik
{
    namespace Media
    {
        /// generic wraps
        public class MXMLCreator: IDisposable
        {
            // Ref: http://msdn.microsoft.com/en-us/library/ms235281
            // -----------------------------------
            // To provide exception safety, code that acquires a resource 
            // should also enter a try block immediately.
            // -----------------------------------

            private marshal_context context_;
            /// <summary>
            /// The field is readonly, so the same handle object serves the wrapper for its whole
            /// life and only the pointer it holds changes, through reset.
            /// </summary>
            readonly private ValvaVik.Memory.XmlCreatorHandle xml_creator_;

            /// <summary>
            /// Hands a null pointer to the handle's reset, the same step both Dispose paths take.
            /// </summary>
            private unsafe void ReleaseCreator()
            {
                xml_creator_.reset(null);
            }

            private unsafe void FinalizeCreator() 
            {
                xml_creator_.reset(null);
            }

            /// <summary>
            /// Creates the native XML creator, which writes its metadata to file_name on save.
            /// </summary>
            public unsafe MXMLCreator(string file_name)
            {
                context_ = new marshal_context();

                xml_creator_ = new ValvaVik.Memory.XmlCreatorHandle();
                // NativeObject.New builds the native XMLCreator from an XMLCreatorState carrying
                // file_name, and reset gives that pointer to the handle. Until this line the
                // handle holds null, which the handle's constructor sets.
                xml_creator_.reset(ValvaVik.Memory.NativeObject.New<XMLCreator>(new XMLCreatorState(file_name)));
            }

            /// save
            public unsafe void save()
            {
                // op_MemberSelection returns the held pointer, or throws ObjectDisposedException
                // when the handle holds null, so the native save is never reached with a null
                // creator.
                XMLCreatorFunctions.save(xml_creator_.op_MemberSelection());

                GC.KeepAlive(this);                                         // Ref: http://msdn.microsoft.com/en-us/library/system.gc.keepalive.aspx
                                                                            // -----------------------------------
                                                                            // The garbage collector determines that an object is reachable 
                                                                            // only when execution is at the beginning or at the end of the 
                                                                            // object's instance constructor, or at a call to a method defined
                                                                            // by the object. This mean an object could become unreachable
                                                                            // while an instance method of that object is still executing. Usually this 
                                                                            // ok, but occasionally, object may be subtly damaged or corrupted when all
                                                                            // or part of its processing is performed by nonmanaged code that, 
                                                                            // itself, is not reachable. 
                                                                            // -----------------------------------
            }

            /// preserve_relation_in_source_id
            public unsafe void preserve_relation_in_source_id(bool value)
            {
                // Forwards the flag to the native creator unchanged. Like the other setters here,
                // it keeps no managed copy of the value.
                XMLCreatorFunctions.preserve_relation_in_source_id(xml_creator_.op_MemberSelection(), value);

                GC.KeepAlive(this);
            }

            /// preserve_relation_in_clip_id
            public unsafe void preserve_relation_in_clip_id(bool value)
            {
                XMLCreatorFunctions.preserve_relation_in_clip_id(xml_creator_.op_MemberSelection(), value);

                GC.KeepAlive(this);
            }

            /// ignore_field_phase_in_timecode
            public unsafe void ignore_field_phase_in_timecode()
            {
                XMLCreatorFunctions.ignore_field_phase_in_timecode(xml_creator_.op_MemberSelection());

                GC.KeepAlive(this);
            }

            /// update_duration
            public unsafe void update_duration(ulong duration)
            {
                // The duration goes to native code as the ulong given, with no range check on the
                // managed side.
                XMLCreatorFunctions.update_duration(xml_creator_.op_MemberSelection(), duration);

                GC.KeepAlive(this);
            }

            /// override_start_timecode
            public unsafe void override_start_timecode(ushort rounded_frame_rate, long frame_count, bool drop_frame)
            {
                // All three timecode values go straight through. The managed side does not check
                // them against each other, for example that frame_count fits the
                // rounded_frame_rate.
                XMLCreatorFunctions.override_start_timecode(xml_creator_.op_MemberSelection(), rounded_frame_rate, frame_count, drop_frame);

                GC.KeepAlive(this);
            }

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose(bool disposing)
            {
                // True means the call came from the public Dispose, so the managed handle object
                // can still be used and disposed here.
                if (disposing)
                {
                    // Managed cleanup code here, only if the Dispose method was called
                    try
                    {
                        xml_creator_.reset(null);
                    }
                    finally
                    {
                        // Sits in finally, so the handle is disposed even if resetting its pointer
                        // throws.
                        xml_creator_.Dispose();
                    }
                    
                    // Returns here so the reset below is not repeated on the disposing path.
                    return;
                }

                // With disposing false, only the native pointer is reset and the handle object
                // itself is not disposed.
                xml_creator_.reset(null);
            }

            public void Dispose()
            {
                Dispose(true);

                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SupressFinalize to
                // take this object off the finalization queue
                // and prevent finalization code for this object
                // from executing a second time.
                GC.SuppressFinalize(this);
            }
        }

        public partial class MXMLMIEncoderProvider: MIEncoderProvider
        {
            /// C++ state class
            marshal_context context_;

            /// <summary>
            /// The native provider pointer is taken as given by the caller. The constructor does
            /// not check it for null.
            /// </summary>
            unsafe private EncoderProvider *encoder_provider_;

            unsafe public MXMLMIEncoderProvider(EncoderProvider *encoder_provider)
            {
                context_ = new marshal_context();

                encoder_provider_ = encoder_provider;
            }

            public override MTargetConfigurator load_target(MTargetKind kind, bool mandatory)
            {
                // Delegates to the three-argument overload, passing an empty string as the middle
                // argument.
                return load_target(kind, "", mandatory);
            }

            public override int frame_rate_numerator()
            {
                // Fixed value: it does not read encoder_provider_. The denominator, start frame
                // and duration below also return 0, and drop_frame returns false, so callers
                // always get 0/0 as a frame rate.
                return 0;
            }

            public override int frame_rate_denominator()
            {
                return 0;
            }

            public override ulong start_frame()
            {
                return 0;
            }

            public override bool drop_frame()
            {
                return false;
            }

            public override ulong duration()
            {
                return 0;
            }
        }

        public partial class MXMLMIAMTTargetConfigurator : MIAMTTargetConfigurator
        {
            /// C++ state class
            marshal_context context_;

            /// <summary>
            /// Raw native target pointer, stored as passed in. The destination_info overloads below
            /// all reach the five-argument form.
            /// </summary>
            unsafe private AMTTargetConfigurator *target_configurator_;

            unsafe public MXMLMIAMTTargetConfigurator(AMTTargetConfigurator *target_configurator)
            {
                context_ = new marshal_context();


                target_configurator_ = target_configurator;
            }

            public override void destination_info(string folder_location, string basename, string aaf_folder)
            {
                // Fills in the defaults growing = false and max_duration_in_hours = 6.0.
                destination_info(folder_location, basename, aaf_folder, false, 6.0F);
            }

            public override void destination_info(string folder_location, string basename, bool growing, float max_duration_in_hours)
            {
                // Passes an empty string as the AAF folder and keeps the caller's growing and
                // duration values.
                destination_info(folder_location, basename, "", growing, max_duration_in_hours);
            }

            public override void destination_info(string folder_location, string basename)
            {
                // Goes through the four-argument overload, so (f, b) becomes (f, b, false, 6.0F)
                // and then (f, b, "", false, 6.0F).
                destination_info(folder_location, basename, false, 6.0F);
            }
        }

        public class MXMLMIAudioConfigurator : MIAudioConfigurator
        {
            /// <summary>
            /// Its fields live in the AudioConfiguratorState that NativeObject.State finds for this
            /// pointer, not in this wrapper.
            /// </summary>
            unsafe private AudioConfigurator *audio_configurator_;

            unsafe public MXMLMIAudioConfigurator(AudioConfigurator *audio_configurator)
            {
                audio_configurator_ = audio_configurator;
            }

            public override Int32[][] audio_mapping()
            {
                // The getter returns null whatever mapping was set through the overload below. It
                // does not read the state.
                return null;
            }

            unsafe public override void audio_mapping(Int32[][] config)
            {
                // Assigns config to the AudioMapping of the state found for the native pointer.
                // The managed side does not check the array shape or a null argument.
                ValvaVik.Memory.NativeObject.State<AudioConfiguratorState>(audio_configurator_).AudioMapping = config;
                GC.KeepAlive(this);
            }

            unsafe public override void volume(int volume)
            {
                ValvaVik.Memory.NativeObject.State<AudioConfiguratorState>(audio_configurator_).Volume = volume;
                GC.KeepAlive(this);
            }

            unsafe public override int volume()
            {
                // The value is read into retval_ before GC.KeepAlive, so the wrapper stays
                // reachable through the state lookup, and only then returned.
                int retval_ = ValvaVik.Memory.NativeObject.State<AudioConfiguratorState>(audio_configurator_).Volume;
                GC.KeepAlive(this);
                return retval_;
            }

            unsafe public override void bit_rate(int rate)
            {
                ValvaVik.Memory.NativeObject.State<AudioConfiguratorState>(audio_configurator_).BitRate = rate;
                GC.KeepAlive(this);
            }

            unsafe public override int bit_rate()
            {
                // Same pattern as volume: read the state's BitRate, keep the wrapper alive, then
                // return the copy.
                int retval_ = ValvaVik.Memory.NativeObject.State<AudioConfiguratorState>(audio_configurator_).BitRate;
                GC.KeepAlive(this);
                return retval_;
            }

            unsafe public override void channel_layout(MAudioChannelLayout channel_layout)
            {
                // Stores the layout on the shared state, so a later channel_layout() call through
                // any wrapper of the same pointer returns it.
                ValvaVik.Memory.NativeObject.State<AudioConfiguratorState>(audio_configurator_).ChannelLayout = channel_layout;
                GC.KeepAlive(this);
            }

            unsafe public override MAudioChannelLayout channel_layout()
            {
                MAudioChannelLayout retval_ = ValvaVik.Memory.NativeObject.State<AudioConfiguratorState>(audio_configurator_).ChannelLayout;
                GC.KeepAlive(this);
                return retval_;
            }
        }
    };
}
