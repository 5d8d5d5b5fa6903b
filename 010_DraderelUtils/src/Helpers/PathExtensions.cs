namespace Draderel.Utils
{
    /// <summary>
    /// The folder and file helpers called on the path itself (e.g. tempDir.HasPermissions()).
    /// </summary>
    public static class PathExtensions
    {
        public static bool HasPermissions(this string path) => DirectoryUtils.HasPermissions(path);

        public static bool GrandFullAccessToEveryone(this string path) => DirectoryUtils.GrandFullAccessToEveryone(path);

        public static void DeleteIfExists(this string file) => FileUtils.DeleteIfExists(file);
    }
}
