// Stand-in for the playback server's client library (mResPlayerClient), which can't be had.
// The answer to a player command; ErrorMessage is set when the command failed.

namespace mResPlayerClient.LoopRecorderPlayerSOAP
{
    public class mResPlayerSimpleResponse
    {
        public string ErrorMessage { get; set; }
    }
}
