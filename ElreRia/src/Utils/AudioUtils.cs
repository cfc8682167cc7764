using System;
using NAudio.CoreAudioApi;

namespace ElreRia.Utils
{
    /// <summary>
    /// Reads and sets the volume of the system's default playback device.
    /// </summary>
    public static class AudioUtils
    {
        public static bool HasDefaultPlaybackAudioDevice()
        {
            using (var enumerator = new MMDeviceEnumerator())
            {
                return enumerator.HasDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
            }
        }

        /// <summary>
        /// The master volume of the default playback device, 0 to 100; 0 without such a device.
        /// </summary>
        public static int GetSystemVolumeInPercentage()
        {
            using (var enumerator = new MMDeviceEnumerator())
            {
                if (!enumerator.HasDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
                    return 0;

                using (var device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
                {
                    return (int)Math.Round(device.AudioEndpointVolume.MasterVolumeLevelScalar * 100);
                }
            }
        }

        /// <summary>
        /// Sets the master volume of the default playback device; the value is kept within 0 to
        /// 100. Does nothing without such a device.
        /// </summary>
        public static void SetSystemVolumeInPercentage(int percentage)
        {
            using (var enumerator = new MMDeviceEnumerator())
            {
                if (!enumerator.HasDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
                    return;

                using (var device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
                {
                    device.AudioEndpointVolume.MasterVolumeLevelScalar = Math.Max(0, Math.Min(100, percentage)) / 100f;
                }
            }
        }
    }
}
