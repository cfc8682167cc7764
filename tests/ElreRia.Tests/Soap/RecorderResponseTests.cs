using System.IO;
using System.Xml.Serialization;
using ElreRia.LoopRecorderSOAP;
using Xunit;

namespace ElreRia.Tests.Soap
{
    public class RecorderResponseTests
    {
        [Theory]
        [InlineData("ResponseCodeOk", true)]
        [InlineData("ResponseCodeIO-Error", false)]
        [InlineData("ResponseCodeInvalidState", false)]
        public void ReplyCode_IsOkOnlyForTheOkCode_AndOkIsZero(string wireCode, bool ok)
        {
            // The body of the recorder's reply, as the client reads it.
            var xml = "<ClipCreationClipInfoResponse2 xmlns=\"urn:looprecordersoap\">" +
                      "<base xmlns=\"\"><code>" + wireCode + "</code></base>" +
                      "<clipErrorCode xmlns=\"\">ClipErrorNoError</clipErrorCode>" +
                      "</ClipCreationClipInfoResponse2>";
            var serializer = new XmlSerializer(typeof(ClipCreationClipInfoResponse2),
                new XmlRootAttribute("ClipCreationClipInfoResponse2") { Namespace = "urn:looprecordersoap" });

            var response = (ClipCreationClipInfoResponse2)serializer.Deserialize(new StringReader(xml));

            // Callers test success by name and as 0, for the reply and for the clip error.
            Assert.Equal(ok, response.@base.code == ResponseCode.ResponseCodeOk);
            Assert.Equal(ok, response.@base.code == 0);
            Assert.True(response.clipErrorCode == 0);
        }
    }
}
