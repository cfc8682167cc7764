using mResPlayerClient.LoopRecorderPlayerSOAP;

namespace ElreRia.Utils
{
    /// <summary>
    /// Checks the answers of the player's SOAP client.
    /// </summary>
    public static class SOAPUtils
    {
        /// <summary>
        /// A response is good when there is one and it carries no error message. Works for the
        /// command responses and the player info response alike.
        /// </summary>
        public static bool IsMresPLayerClientResponseGood(mResPlayerSimpleResponse response)
        {
            return response != null && string.IsNullOrEmpty(response.ErrorMessage);
        }
    }
}
