using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace ElreRia.Model
{
    /// <summary>
    /// Audio routing of a tier, stored with the tier: for each output track the 1-based source
    /// track, kept as a comma-separated list in which 0 means the output's own source.
    /// </summary>
    [ComplexType]
    public class AudioMapping
    {
        private const int DefaultNumberOfTracks = 16;
        private const char MappingSeparator = ',';

        public AudioMapping()
        {
            NumberOfTracks = DefaultNumberOfTracks;
        }

        public bool Enabled { get; set; }
        public int NumberOfTracks { get; set; }
        public string AudioTrackMapping { get; set; }

        /// <summary>
        /// The source of each output in output order; empty when nothing is mapped.
        /// </summary>
        public List<int> AudioTrackMappingList()
        {
            if (string.IsNullOrEmpty(AudioTrackMapping))
            {
                return new List<int>();
            }
            return AudioTrackMapping.Split(MappingSeparator).Select(int.Parse).ToList();
        }

        /// <summary>
        /// Routes a source to an output, both 1-based; outputs before it that have no entry yet
        /// get 0.
        /// </summary>
        public void SetAudioTrackMapping(int output, int source)
        {
            var mapping = AudioTrackMappingList();
            while (mapping.Count < output)
            {
                mapping.Add(0);
            }
            mapping[output - 1] = source;
            AudioTrackMapping = string.Join(MappingSeparator.ToString(), mapping);
        }
    }
}
