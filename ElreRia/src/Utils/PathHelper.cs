using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace ElreRia.Utils
{
    public static class PathHelper
    {
        private static readonly List<char> InvalidFullPathChars = new List<char>() { '<', '>', '*', '|', '?', ':','*','/'};
        private static readonly List<char> InvalidInterplayChars = new List<char>() { '<', '>', '*', '|', '?', ':', '*'};

        public static bool IsPathUnc(string path)
        {
            try
            {
                var uri = new Uri(path);

                // Accepts a drive letter or a leading backslash followed by segments without the
                // characters not allowed in names; both this pattern and Uri.IsUnc must hold.
                var regex = new Regex(@"^(([a-zA-Z]:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");
                var regexMatch = regex.IsMatch(path);

                // Non-short-circuit & is used, so both checks are always evaluated; either failing
                // gives false.
                return uri.IsUnc & regexMatch;

            }
            catch (Exception)
            {
                // A path that cannot be parsed as a Uri counts as not UNC.
                return false;
            }
        }

        public static bool IsLocalPath(string path)
        {
            try
            {
                var pathRoot = Path.GetPathRoot(path);
                var fileName = Path.GetFileName(path);
                // The second clause alone decides the result: any path with a root, even "\\" or
                // "C:", counts as local.
                return (!string.IsNullOrEmpty(pathRoot) && !string.IsNullOrEmpty(fileName))
                       || ( !string.IsNullOrEmpty(pathRoot));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Validates if given filename contains no invalid path/filename chars. Returns false on exception.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool IsFileFullPathValid(string filename)
        {
            try
            {
                // Constructing FileInfo throws on malformed paths, which the catch turns into
                // false.
                new FileInfo(filename);
                return IsPathUnc(filename) || IsLocalPath(filename);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets path folder without filename. Returns empty string on exception.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetDirectoryFromPath(string path)
        {
            try
            {
                return Path.GetDirectoryName(path);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string GetFilenameWithoutExtensionFromPath(string path)
        {
            try
            {
                return Path.GetFileNameWithoutExtension(path);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string ReplaceInvalidCharsFromFilename(string filename, string replaceChar)
        {
            try
            {
                // Both invalid filename and invalid path characters are replaced, so separators
                // like '\\' and '/' are replaced too; use this only on a single name.
                string invalid = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

                var invalidReStr = string.Format(@"[{0}]",Regex.Escape(invalid)); 
                return new Regex(invalidReStr).Replace(filename, replaceChar);
            }
            catch (Exception)
            {
                return filename;
            }
        }

        public static string ReplaceInvalidCharsFromInterplayUri(string path, string replaceWith)
        {
            // The filename part is kept as it is here; only the folder part is cleaned.
            var relativePath = ReplaceInvalidCharsFromPath(path, '/', InvalidInterplayChars, replaceWith, false);
            //replace backslashes with slashes -> backslash is not allowed for interplay server but needed on local storage
            return relativePath.Replace('\\', '/');
        }

        public static string ReplaceInvalidCharsFromFullPath(string path, string replaceWith)
        {
            return ReplaceInvalidCharsFromPath(path, '\\', InvalidFullPathChars, replaceWith, true);
        }

        /// <summary>
        /// Replaces path chars which are not allowed. Returns the given path on exception.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pathSeparator"></param>
        /// <param name="invalidChars"></param>
        /// <param name="replaceWith"></param>
        /// <param name="replaceInvalidCharsFromFilename"></param>
        /// <returns></returns>
        private static string ReplaceInvalidCharsFromPath(string path, char pathSeparator, List<char> invalidChars, string replaceWith, bool replaceInvalidCharsFromFilename)
        {
            try
            {
                // The last component is treated as the filename even when the path ends with a
                // separator, in which case it is empty.
                var pathComponents = path.Split(pathSeparator);
                var filename = pathComponents[pathComponents.Length - 1];
                string basePath;
                string root = "";
                // A path starting with the separator has no drive root; otherwise everything up to
                // a ':' in the first segment is taken as root, so ':' in later folders is still replaced.
                if (path.IndexOf(pathSeparator.ToString(), StringComparison.Ordinal) == 0)
                {
                    basePath = path.Substring(0, (path.Length - filename.Length));
                    //no root
                }
                else
                {
                    // Without a ':' in the first segment, the index is -1, the root is empty and
                    // the base path starts at position 0.
                    var colonIndex = path.IndexOf(":", StringComparison.Ordinal);
                    if (colonIndex > path.IndexOf(pathSeparator))
                    {
                        colonIndex = -1;
                    }
                    root = path.Substring(0, (colonIndex + 1));
                    basePath = path.Substring((colonIndex + 1), (path.Length - (colonIndex + 1) - filename.Length));
                }

                foreach (var c in invalidChars)
                {
                    basePath = basePath.Replace(c.ToString(), replaceWith);
                }

                if (replaceInvalidCharsFromFilename)
                {
                    filename = ReplaceInvalidCharsFromFilename(filename, replaceWith);
                }

                return root + basePath + filename;
            }
            catch (Exception)
            {
                return path;
            }
        }
    }
}
