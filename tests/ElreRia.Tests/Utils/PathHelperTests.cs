/*
 * Checks that PathHelper replaces characters that are not allowed in paths with the given
 * replacement. It keeps drive roots, UNC prefixes, backslash separators and %-placeholders. For
 * Interplay URIs it keeps the scheme and writes forward slashes.
 */
using ElreRia.Utils;
using Xunit;

namespace ElreRia.Tests.Utils
{
    public class PathHelperTests
    {
        /// <summary>
        /// A colon survives only after a drive letter, and a forward slash inside a segment is
        /// replaced. The last case has no root, so every segment is cleaned.
        /// </summary>
        [Theory]
        [InlineData("C:\\media\\a<b|c\\clip", "C:\\media\\a_b_c\\clip")]
        [InlineData("\\\\storage\\share\\10:20\\day/one\\x/y", "\\\\storage\\share\\10_20\\day_one\\x_y")]
        [InlineData("D:\\%X%YY%mm%DD%x\\%T%HH%MM%t", "D:\\%X%YY%mm%DD%x\\%T%HH%MM%t")]
        [InlineData("media\\a<b\\10:20\\clip", "media\\a_b\\10_20\\clip")]
        public void FullPath_ReplacesInvalidCharsAfterTheDriveRoot_AndKeepsThePlaceholders(string path, string expected)
        {
            Assert.Equal(expected, PathHelper.ReplaceInvalidCharsFromFullPath(path, "_"));
        }

        /// <summary>
        /// The asterisk survives here while colon, &lt; and &gt; are replaced, and a backslash
        /// becomes a forward slash.
        /// </summary>
        [Theory]
        [InlineData("interplay://WG/Projects/News:Day/a*b", "interplay://WG/Projects/News_Day/a*b")]
        [InlineData("interplay://WG/a<b>/c\\d", "interplay://WG/a_b_/c/d")]
        public void InterplayUri_KeepsTheSchemeAndUsesForwardSlashes(string uri, string expected)
        {
            Assert.Equal(expected, PathHelper.ReplaceInvalidCharsFromInterplayUri(uri, "_"));
        }
    }
}
