/*
 * Defines fixed encoding presets. Each subclass returns constant width, height, audio bit rate and
 * video bit rate, and passes its display name to the DevicePreset constructor. The base supplies
 * shared defaults for GOP size, volume, encoding profile and timecode burn-in, and no preset here
 * overrides them. Every value is a string, so a consumer that needs a number has to parse it.
 */
namespace ElreRia.Model
{
    #region


    #endregion

    /// <summary>
    /// 960x540 is 16:9, with 96000 audio and 16000000 video. These are the same four values as
    /// SocialMedia; only Name differs.
    /// </summary>
    public class Screener : DevicePreset
    {
        public override string Width
        {
            get
            {
                return "960";
            }
        }

        public override string Height
        {
            get
            {
                return "540";
            }
        }

        public override string AudioBitRate
        {
            get
            {
                return "96000";
            }
        }

        public override string VideoBitRate
        {
            get
            {
                return "16000000";
            }
        }

        public Screener() : base("Screener")
        {

        }
    }

    /// <summary>
    /// Same 960x540 frame as Screener, but with 160000 audio and a far lower 1800000 video bit
    /// rate.
    /// </summary>
    public class Android : DevicePreset
    {
        public override string Width
        {
            get
            {
                return "960";
            }
        }

        public override string Height
        {
            get
            {
                return "540";
            }
        }

        public override string AudioBitRate
        {
            get
            {
                return "160000";
            }
        }

        public override string VideoBitRate
        {
            get
            {
                return "1800000";
            }
        }

        public Android() : base("Android")
        {

        }
    }

    /// <summary>
    /// 320x240 is a 4:3 frame, unlike the 16:9 presets here, with 160000 audio and 400000 video.
    /// </summary>
    public class Apple : DevicePreset
    {
        public override string Width
        {
            get
            {
                return "320";
            }
        }

        public override string Height
        {
            get
            {
                return "240";
            }
        }

        public override string AudioBitRate
        {
            get
            {
                return "160000";
            }
        }

        public override string VideoBitRate
        {
            get
            {
                return "400000";
            }
        }

        public Apple() : base("Apple")
        {

        }
    }

    /// <summary>
    /// 176x144 is the smallest frame among these presets, with 96000 audio and 340000 video.
    /// </summary>
    public class Mobile : DevicePreset
    {
        public override string Width
        {
            get
            {
                return "176";
            }
        }

        public override string Height
        {
            get
            {
                return "144";
            }
        }

        public override string AudioBitRate
        {
            get
            {
                return "96000";
            }
        }

        public override string VideoBitRate
        {
            get
            {
                return "340000";
            }
        }

        public Mobile() : base("Mobile")
        {
        }
    }

    /// <summary>
    /// 1920x1080 is the largest frame here. It has the highest audio rate, 320000, and the same
    /// 16000000 video rate as Screener.
    /// </summary>
    public class YouTube : DevicePreset
    {
        public override string Width
        {
            get
            {
                return "1920";
            }
        }

        public override string Height
        {
            get
            {
                return "1080";
            }
        }

        public override string AudioBitRate
        {
            get
            {
                return "320000";
            }
        }

        public override string VideoBitRate
        {
            get
            {
                return "16000000";
            }
        }

        public YouTube() : base("YouTube")
        {

        }
    }

    /// <summary>
    /// The display name "Social Media" contains a space, so it differs from the class name. The
    /// values match Screener.
    /// </summary>
    public class SocialMedia : DevicePreset
    {
        public override string Width
        {
            get
            {
                return "960";
            }
        }

        public override string Height
        {
            get
            {
                return "540";
            }
        }

        public override string AudioBitRate
        {
            get
            {
                return "96000";
            }
        }

        public override string VideoBitRate
        {
            get
            {
                return "16000000";
            }
        }

        public SocialMedia() : base("Social Media")
        {

        }
    }

    /// <summary>
    /// 640x360 is 16:9, with 96000 audio and 1500000 video. The display name is "Preset H264".
    /// </summary>
    public class PresetH264 : DevicePreset
    {
        public override string Width
        {
            get
            {
                return "640";
            }
        }

        public override string Height
        {
            get
            {
                return "360";
            }
        }

        public override string AudioBitRate
        {
            get
            {
                return "96000";
            }
        }

        public override string VideoBitRate
        {
            get
            {
                return "1500000";
            }
        }

        public PresetH264() : base("Preset H264")
        {
        }
    }

    /// <summary>
    /// A named set of encoding values that a tier of the Devices codec starts from. Each preset
    /// gives its own size and bit rates; GOP size, volume, encoding profile and burn-in are the
    /// same for all of them, as for the web proxy codec.
    /// </summary>
    public abstract class DevicePreset : Interfaces.IDevicePreset
    {
        /// <summary>
        /// Protected, so only a subclass supplies Name; the property has no setter, so the name is
        /// fixed once built.
        /// </summary>
        protected DevicePreset(string name)
        {
            Name = name;
        }

        public string Name { get; }
        /// <summary>
        /// Each subclass must return these four; all subclasses shown return string literals.
        /// </summary>
        public abstract string Width { get; }
        public abstract string Height { get; }
        public abstract string AudioBitRate { get; }
        public abstract string VideoBitRate { get; }
        /// <summary>
        /// These four shared defaults are virtual, so a single preset could override one. The
        /// returned values are strings or ValvaVik.Media enums.
        /// </summary>
        public virtual string GopSize => "50";
        public virtual string Volume => "9";
        public virtual ValvaVik.Media.MVideoEncodingProfile VideoEncodingProfile => ValvaVik.Media.MVideoEncodingProfile.Baseline;
        public virtual ValvaVik.Media.MBurnInTimecode BurnInTimecodeOption => ValvaVik.Media.MBurnInTimecode.None;
    }
}
