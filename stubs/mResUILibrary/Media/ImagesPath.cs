// Stand-in for mResUILibrary.Media.ImagesPath (in-house UI library, not available): the paths
// of the status images that this assembly carries as resources.
namespace mResUILibrary.Media
{
    /// <summary>
    /// Relative pack URIs of the images in this assembly (use with UriKind.Relative).
    /// </summary>
    public static class ImagesPath
    {
        /// <summary>
        /// A yellow warning triangle, 32 x 32.
        /// </summary>
        public const string WarningIcon = "/mResUILibrary;component/Media/Images/warning-32x32.png";

        /// <summary>
        /// A green check mark, 32 x 32.
        /// </summary>
        public const string ValidIcon = "/mResUILibrary;component/Media/Images/valid-32x32.png";
    }
}
