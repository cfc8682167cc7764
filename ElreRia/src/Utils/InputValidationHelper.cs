using System.Linq;
using System.Text.RegularExpressions;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Utils
{
    /// <summary>
    /// Checks of values the user types in the settings.
    /// </summary>
    public static class InputValidationHelper
    {
        /// <summary>
        /// One or two digits, nothing else: the start value of a user counter.
        /// </summary>
        public static readonly Regex TwoNumbersRegex = new Regex(@"^[0-9]{1,2}$");

        /// <summary>
        /// True when no other channel has the tape name given; each other channel's tape name is
        /// built as the channel itself builds it.
        /// </summary>
        public static bool IsTapeNameUnique(Channel channel, IChannelCounterRepository channelCounterRepository,
            IChannelRepository channelRepository, string tapeName)
        {
            return channelRepository.GetEntities()
                .Where(x => x.Id != channel.Id)
                .All(x => NamingHelper.GetTapeNameToString(x, channelCounterRepository) != tapeName);
        }
    }
}
