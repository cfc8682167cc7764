// Stand-in for the Interplay web-services client library, which can't be had. No Interplay
// server is reached: the client holds a "not available" error from the start, and every call
// fails with that error in its list, the way the client reports failures.

using System;
using System.Collections.Generic;

namespace InterplayWebServicesClient
{
    public class InterplayWSClient
    {
        private readonly List<string> _errors = new List<string>();

        public InterplayWSClient(string server, int port, bool useSecureConnection, string user, string password)
        {
            _errors.Add(string.Format("Not connected: the Interplay web services client is not available, so '{0}:{1}' can't be reached.", server, port));
        }

        /// <summary>
        /// The mob id of an asset path: the value of its "mobid" query parameter, or null when it
        /// has none.
        /// </summary>
        public static string GetMobId(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            int queryStart = path.IndexOf('?');
            if (queryStart < 0)
                return null;

            foreach (string parameter in path.Substring(queryStart + 1).Split('&'))
            {
                string[] pair = parameter.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && string.Equals(pair[0], "mobid", StringComparison.OrdinalIgnoreCase))
                    return pair[1];
            }
            return null;
        }

        public IEnumerable<string> LastErrorTypeList()
        {
            return _errors;
        }

        public string GetPlainStringFromErrorTypeList()
        {
            return string.Join(Environment.NewLine, _errors);
        }

        public void ListAssetsInInterplayFolder(string workgroup, string folder)
        {
        }

        public bool CreateFolder(string interplayUri)
        {
            return false;
        }

        public string CheckinAafIntoInterplayUri(string aafPath, string interplayUri, string assetName, Dictionary<string, string> extendedMetadata)
        {
            return null;
        }

        public string CheckinAafIntoFolder(string fileName, string workgroup, string folder, Dictionary<string, string> extendedMetadata)
        {
            return null;
        }

        public bool DeleteAsset(string workgroup, string folder, string mobId)
        {
            return false;
        }
    }
}
