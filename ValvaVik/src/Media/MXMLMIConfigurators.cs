// Targets Configuration facilities

using System.Windows.Forms;

using msclr.interop;
using System;

namespace ValvaVik.Media
{
    /// <summary>
    /// Wraps a native Dash target configurator behind the MIDashTargetConfigurator base. The
    /// pointer is stored without being copied or checked, so it must stay valid for the wrapper's
    /// whole life. Each call looks up its TargetConfiguratorState again through
    /// Memory.NativeObject.State.
    /// </summary>
    public class MXMLMIDashTargetConfigurator : MIDashTargetConfigurator
    {
        /// <summary>
        /// Created once per wrapper instance; it releases the disposable objects placed in its list
        /// only when it is itself disposed.
        /// </summary>
        private marshal_context context_;
        private unsafe DashTargetConfigurator* target_configurator_;

        public unsafe MXMLMIDashTargetConfigurator(
            DashTargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            // GC.KeepAlive keeps this wrapper reachable until the native call has returned, so it
            // cannot be collected while the pointer it holds is still in use.
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            // Host, port, path and clip name pass through as given; nothing is checked here, so
            // empty or null strings reach the state object unchanged.
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Applies the same wrapper pattern to ISMV targets and adds a publishing point and a
    /// multiple-channel-manifest flag, both written straight into the state object.
    /// </summary>
    public class MXMLMIISMVTargetConfigurator : MIISMVTargetConfigurator
    {
        private marshal_context context_;
        private unsafe ISMVTargetConfigurator* target_configurator_;

        public unsafe MXMLMIISMVTargetConfigurator(
            ISMVTargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void publishing_point(string publishing_point)
        {
            // Writes the property directly; the value is neither validated nor read back here.
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).PublishingPoint = publishing_point;
            GC.KeepAlive(this);
        }

        public override unsafe void multiple_channel_manifest(bool value)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).MultipleChannelManifest = value;
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wrapper for M3U8 targets that offers only the two calls shared by every target wrapper:
    /// destination folder and base name, and the endpoint details.
    /// </summary>
    public class MXMLMIM3U8TargetConfigurator : MIM3U8TargetConfigurator
    {
        private marshal_context context_;
        private unsafe M3U8TargetConfigurator* target_configurator_;

        public unsafe MXMLMIM3U8TargetConfigurator(
            M3U8TargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wrapper for file-writer targets; it behaves like the M3U8 wrapper and differs only in the
    /// pointer type it holds.
    /// </summary>
    public class MXMLMIFileWriterTargetConfigurator : MIFileWriterTargetConfigurator
    {
        private marshal_context context_;
        private unsafe FileWriterTargetConfigurator* target_configurator_;

        public unsafe MXMLMIFileWriterTargetConfigurator(
            FileWriterTargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wrapper for JPEG targets, which also accepts a single file name in place of a folder and
    /// base name.
    /// </summary>
    public class MXMLMIJPEGTargetConfigurator : MIJPEGTargetConfigurator
    {
        private marshal_context context_;
        private unsafe JPEGTargetConfigurator* target_configurator_;

        public unsafe MXMLMIJPEGTargetConfigurator(
            JPEGTargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void destination_info(string filename)
        {
            // Only FileName is set; any folder and base name set earlier through the two-argument
            // overload remain in the state object.
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).FileName = filename;
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wrapper for MOV targets, the only wrapper here whose destination call can also set the
    /// Growing flag.
    /// </summary>
    public class MXMLMIMOVTargetConfigurator : MIMOVTargetConfigurator
    {
        private marshal_context context_;
        private unsafe MOVTargetConfigurator* target_configurator_;

        public unsafe MXMLMIMOVTargetConfigurator(
            MOVTargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        /// <summary>
        /// The two-argument overload below leaves growing as it was.
        /// </summary>
        public override unsafe void destination_info(string folder_location, string basename, bool growing)
        {
            // The state is looked up once and both writes go to that same object, the destination
            // first and then Growing.
            TargetConfiguratorState target = Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_);
            target.destination_info(folder_location, basename);
            target.Growing = growing;
            GC.KeepAlive(this);
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wrapper for MXFOP1a targets using the shared destination and endpoint calls.
    /// </summary>
    public class MXMLMIMXFOP1aTargetConfigurator : MIMXFOP1aTargetConfigurator
    {
        private marshal_context context_;
        private unsafe MXFOP1aTargetConfigurator* target_configurator_;

        public unsafe MXMLMIMXFOP1aTargetConfigurator(
            MXFOP1aTargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wrapper for F4V targets using the shared destination and endpoint calls.
    /// </summary>
    public class MXMLMIF4VTargetConfigurator : MIF4VTargetConfigurator
    {
        private marshal_context context_;
        private unsafe F4VTargetConfigurator* target_configurator_;

        public unsafe MXMLMIF4VTargetConfigurator(
            F4VTargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wrapper for MP4 targets using the shared destination and endpoint calls.
    /// </summary>
    public class MXMLMIMP4TargetConfigurator : MIMP4TargetConfigurator
    {
        private marshal_context context_;
        private unsafe MP4TargetConfigurator* target_configurator_;

        public unsafe MXMLMIMP4TargetConfigurator(
            MP4TargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wrapper for MPEGTS targets using the shared destination and endpoint calls.
    /// </summary>
    public class MXMLMIMPEGTSTargetConfigurator : MIMPEGTSTargetConfigurator
    {
        private marshal_context context_;
        private unsafe MPEGTSTargetConfigurator* target_configurator_;

        public unsafe MXMLMIMPEGTSTargetConfigurator(
            MPEGTSTargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            target_configurator_ = target_configurator;
        }

        public override unsafe void destination_info(string folder_location, string basename)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).destination_info(folder_location, basename);
            GC.KeepAlive(this);
        }

        public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
        {
            Memory.NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wraps a native VideoConfigurator and exposes its encoding settings as getter and setter
    /// pairs over VideoConfiguratorState. Unlike the target wrappers, it keeps no marshal_context.
    /// Each call fetches the state anew from the stored pointer, which must stay valid while the
    /// wrapper is in use.
    /// </summary>
    public class MXMLMIVideoConfigurator : MIVideoConfigurator
    {
        private unsafe VideoConfigurator* video_configurator_;

        public unsafe MXMLMIVideoConfigurator(
            VideoConfigurator* video_configurator
            )
        {
            video_configurator_ = video_configurator;
        }

        public override unsafe void bit_rate(uint bit_rate)
        {
            // Any uint is accepted, from 0 up to uint.MaxValue; this wrapper performs no range
            // check.
            Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).BitRate = bit_rate;
            GC.KeepAlive(this);
        }

        public override unsafe uint bit_rate()
        {
            // The value is read into a local before GC.KeepAlive, so the read completes while the
            // wrapper is still reachable, and only then is it returned.
            uint retval_ = Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).BitRate;
            GC.KeepAlive(this);
            return retval_;
        }

        public override unsafe void component_depth(uint component_depth)
        {
            Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).ComponentDepth = component_depth;
            GC.KeepAlive(this);
        }

        public override unsafe uint component_depth()
        {
            uint retval_ = Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).ComponentDepth;
            GC.KeepAlive(this);
            return retval_;
        }

        public override unsafe void gop_size(uint gop_size)
        {
            // The GOP size is stored as given, so a value of 0 is passed through unchanged.
            Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).GopSize = gop_size;
            GC.KeepAlive(this);
        }

        public override unsafe uint gop_size()
        {
            uint retval_ = Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).GopSize;
            GC.KeepAlive(this);
            return retval_;
        }

        public override unsafe uint width()
        {
            // Width and height have only getters here; they can be changed only together, through
            // resolution.
            uint retval_ = Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).Width;
            GC.KeepAlive(this);
            return retval_;
        }

        public override unsafe uint height()
        {
            uint retval_ = Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).Height;
            GC.KeepAlive(this);
            return retval_;
        }

        public override unsafe void resolution(uint width, uint height)
        {
            // The state is fetched once so both dimensions are written to the same object, width
            // before height; after resolution(1920, 1080), width() returns 1920 and height()
            // returns 1080.
            VideoConfiguratorState video = Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_);
            video.Width = width;
            video.Height = height;
            GC.KeepAlive(this);
        }

        public override unsafe MVideoEncodingProfile profile()
        {
            // Returns the profile as currently stored; calling the setter overload below replaces
            // it.
            MVideoEncodingProfile retval_ = Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).Profile;
            GC.KeepAlive(this);
            return retval_;
        }

        public override unsafe void profile(MVideoEncodingProfile profile)
        {
            Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).Profile = profile;
            GC.KeepAlive(this);
        }

        public override unsafe MBurnInTimecode burn_in_timecode()
        {
            MBurnInTimecode retval_ = Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).BurnInTimecode;
            GC.KeepAlive(this);
            return retval_;
        }

        public override unsafe void burn_in_timecode(MBurnInTimecode value)
        {
            // Sets the burn-in choice; the getter above then returns this value unchanged.
            Memory.NativeObject.State<VideoConfiguratorState>(video_configurator_).BurnInTimecode = value;
            GC.KeepAlive(this);
        }
    }

} // namespace ValvaVik.Media
