using System;
using System.Collections.Generic;
using ValvaVik.Memory;

namespace ValvaVik.Media
{
    /// <summary>
    /// What a native EncoderProvider holds: the targets loaded from it and one audio and one video
    /// configurator. It owns these native objects and frees them in Delete.
    /// </summary>
    internal unsafe class EncoderProviderState
    {
        private readonly List<IntPtr> _targets = new List<IntPtr>();
        private AudioConfigurator* _audio;
        private VideoConfigurator* _video;

        /// <summary>
        /// The target of this kind and id, created on its first load.
        /// </summary>
        public T* Target<T>(MTargetKind kind, string targetId, bool mandatory) where T : unmanaged
        {
            foreach (IntPtr native in _targets)
            {
                TargetConfiguratorState state = NativeObject.State<TargetConfiguratorState>((void*)native);
                if (state.Kind == kind && state.TargetId == targetId)
                {
                    state.Mandatory = mandatory;
                    return (T*)native;
                }
            }

            T* target = NativeObject.New<T>(new TargetConfiguratorState(kind, targetId) { Mandatory = mandatory });
            _targets.Add((IntPtr)target);
            return target;
        }

        public AudioConfigurator* Audio()
        {
            if (_audio == null)
                _audio = NativeObject.New<AudioConfigurator>(new AudioConfiguratorState());
            return _audio;
        }

        public VideoConfigurator* Video()
        {
            if (_video == null)
                _video = NativeObject.New<VideoConfigurator>(new VideoConfiguratorState());
            return _video;
        }

        /// <summary>
        /// Frees the provider's targets and configurators, then the provider itself.
        /// </summary>
        public static void Delete(EncoderProvider* provider)
        {
            EncoderProviderState state = NativeObject.State<EncoderProviderState>(provider);
            foreach (IntPtr target in state._targets)
                NativeObject.Delete((void*)target);
            NativeObject.Delete(state._audio);
            NativeObject.Delete(state._video);
            NativeObject.Delete(provider);
        }
    }
}
