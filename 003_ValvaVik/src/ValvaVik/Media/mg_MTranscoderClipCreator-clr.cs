// Targets Configuration facilities

using System.Windows.Forms;

using msclr.interop;

namespace ValvaVik.Media
{
    /// <summary>
    /// Each target wrapper holds a native configurator pointer and its own marshal_context for
    /// converting managed strings passed to that target. The ten target classes below follow the
    /// same pattern.
    /// </summary>
    public class MXMLMIDashTargetConfigurator : MIDashTargetConfigurator
    {
        /// <summary>
        /// Native strings produced through this context stay valid only while the context has not
        /// been disposed.
        /// </summary>
        private marshal_context context_;
        private unsafe DashTargetConfigurator* target_configurator_;

        public unsafe MXMLMIDashTargetConfigurator(
            DashTargetConfigurator* target_configurator
            )
        {
            context_ = new marshal_context();
            // The pointer is stored as given, with no null check. The wrapper neither allocates
            // nor copies the native object.
            target_configurator_ = target_configurator;
        }
    }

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
    }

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
    }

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
    }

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
    }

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
    }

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
    }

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
    }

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
    }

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
    }

    /// <summary>
    /// Unlike the target wrappers, this one has no marshal_context, so it holds only the native
    /// pointer.
    /// </summary>
    public class MXMLMIVideoConfigurator : MIVideoConfigurator
    {
        private unsafe VideoConfigurator* video_configurator_;

        public unsafe MXMLMIVideoConfigurator(
            VideoConfigurator* video_configurator
            )
        {
            // Stored unchecked, so a null pointer is accepted here.
            video_configurator_ = video_configurator;
        }
    }

} // namespace ValvaVik.Media
