/*
 * Maps channel numbers "1" to "8" onto ports 8000 to 8007 and builds the SOAP endpoint URL for a
 * channel on a server. The extension method relies on the port lookup for the port part of the
 * address.
 */
using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
    public static class ChannelHelper
    {
        public const string SoapEndpoint = "LoopRecorderSOAP";

        #region Public Methods

        /// <summary>
        /// Reads the number from the channel, so a null channel throws before the lookup.
        /// </summary>
        public static string GetPortFromChannelNumber(IChannel channel)
        {
            return GetPortFromChannelNumber(channel.ChannelNumber);
        }

        /// <summary>
        /// The port is 7999 plus the channel number, so "3" gives "8002". Any other string,
        /// including null, "0" or "9", falls to default and yields "-1" instead of throwing.
        /// </summary>
        public static string GetPortFromChannelNumber(string channelNumber)
        {
            switch (channelNumber)
            {
                case "1":
                    return "8000";
                case "2":
                    return "8001";
                case "3":
                    return "8002";
                case "4":
                    return "8003";
                case "5":
                    return "8004";
                case "6":
                    return "8005";
                case "7":
                    return "8006";
                case "8":
                    return "8007";
                default:
                    return "-1";
            }
        }

        /// <summary>
        /// Extension on the server address string: channel "2" gives an http URL on port 8001
        /// ending in /looprecordersoap. An unknown channel is not rejected, so "-1" goes into the
        /// URL as the port.
        /// </summary>
        public static string GetSoapAddress(this string serverAddress, string channelNumber)
        {
            string port = GetPortFromChannelNumber(channelNumber);

            return "http://" + serverAddress + ":" + port + "/looprecordersoap";
        }

        #endregion //Public Methods
    }
}
