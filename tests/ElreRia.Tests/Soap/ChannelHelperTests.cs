/*
 * Checks GetSoapAddress: in these cases the port is 7999 plus the channel number, so channel 4
 * gives 8003. Channel 9, past the last case, gives -1.
 */
using ElreRia.Utils;
using Xunit;

namespace ElreRia.Tests.Soap
{
    public class ChannelHelperTests
    {
        [Theory]
        [InlineData("1", "http://recorder-host:8000/looprecordersoap")]
        [InlineData("4", "http://recorder-host:8003/looprecordersoap")]
        [InlineData("8", "http://recorder-host:8007/looprecordersoap")]
        [InlineData("9", "http://recorder-host:-1/looprecordersoap")]
        public void GetSoapAddress_GivesEachChannelItsOwnPortAndNoPortOutOfRange(string channelNumber, string expected)
        {
            Assert.Equal(expected, "recorder-host".GetSoapAddress(channelNumber));
        }
    }
}
