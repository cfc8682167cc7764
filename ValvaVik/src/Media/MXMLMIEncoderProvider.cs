using System;
using System.Runtime.CompilerServices;
using ValvaVik.Memory;

namespace ValvaVik
{
    namespace Media
    {
        public partial class MXMLMIEncoderProvider
        {
            /// <summary>
            /// Keeps a provider alive while any configurator it handed out is alive, since the
            /// configurators point into native objects that the provider frees.
            /// </summary>
            private static readonly ConditionalWeakTable<object, MXMLMIEncoderProvider> _owners = new ConditionalWeakTable<object, MXMLMIEncoderProvider>();

            /// <summary>
            /// True when this wrapper created its native provider, and so frees it when collected.
            /// </summary>
            private readonly bool _ownsProvider;

            /// <summary>
            /// Creates a provider over a native EncoderProvider of its own, with no targets yet.
            /// </summary>
            unsafe public MXMLMIEncoderProvider()
                : this(NativeObject.New<EncoderProvider>(new EncoderProviderState()))
            {
                _ownsProvider = true;
            }

            unsafe ~MXMLMIEncoderProvider()
            {
                if (_ownsProvider)
                    EncoderProviderState.Delete(encoder_provider_);
            }

            /// <summary>
            /// The target of this kind and id, created in the provider on its first load; callers
            /// cast the result to the configurator of the kind.
            /// </summary>
            public override unsafe MTargetConfigurator load_target(MTargetKind kind, string target_id, bool mandatory)
            {
                EncoderProviderState provider = NativeObject.State<EncoderProviderState>(encoder_provider_);
                MTargetConfigurator target;
                switch (kind)
                {
                    case MTargetKind.TargetKind_ISMV:
                        target = new MXMLMIISMVTargetConfigurator(provider.Target<ISMVTargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_FileWriter:
                        target = new MXMLMIFileWriterTargetConfigurator(provider.Target<FileWriterTargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_MOV:
                    case MTargetKind.TargetKind_MOVReferenceFiles:
                        target = new MXMLMIMOVTargetConfigurator(provider.Target<MOVTargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_M3U8:
                        target = new MXMLMIM3U8TargetConfigurator(provider.Target<M3U8TargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_AvidOPAtom:
                        target = new MXMLMIAMTTargetConfigurator(provider.Target<AMTTargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_JPEG:
                        target = new MXMLMIJPEGTargetConfigurator(provider.Target<JPEGTargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_F4V:
                        target = new MXMLMIF4VTargetConfigurator(provider.Target<F4VTargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_MP4:
                        target = new MXMLMIMP4TargetConfigurator(provider.Target<MP4TargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_MXFOP1a:
                        target = new MXMLMIMXFOP1aTargetConfigurator(provider.Target<MXFOP1aTargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_MPEGTS:
                        target = new MXMLMIMPEGTSTargetConfigurator(provider.Target<MPEGTSTargetConfigurator>(kind, target_id, mandatory));
                        break;
                    case MTargetKind.TargetKind_MPEGDash:
                    case MTargetKind.TargetKind_MPEGDashLive:
                        target = new MXMLMIDashTargetConfigurator(provider.Target<DashTargetConfigurator>(kind, target_id, mandatory));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(kind), kind, "The provider has no target of this kind.");
                }

                _owners.Add(target, this);
                GC.KeepAlive(this);
                return target;
            }

            /// <summary>
            /// The provider's one audio configurator; every call hands back the same settings.
            /// </summary>
            public override unsafe MIAudioConfigurator audio_configurator()
            {
                MIAudioConfigurator audio = new MXMLMIAudioConfigurator(NativeObject.State<EncoderProviderState>(encoder_provider_).Audio());
                _owners.Add(audio, this);
                GC.KeepAlive(this);
                return audio;
            }

            /// <summary>
            /// The provider's one video configurator; every call hands back the same settings.
            /// </summary>
            public override unsafe MIVideoConfigurator video_configurator()
            {
                MIVideoConfigurator video = new MXMLMIVideoConfigurator(NativeObject.State<EncoderProviderState>(encoder_provider_).Video());
                _owners.Add(video, this);
                GC.KeepAlive(this);
                return video;
            }
        }
    }
}
