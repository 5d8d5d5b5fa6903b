namespace Draderel.Common.Interface
{
    public sealed class PictureFileSize
    {
        /// <summary>
        /// Empty prefix, no minimum and int.MaxValue as maximum, so any size passes a range check
        /// against it.
        /// </summary>
        public static readonly PictureFileSize Undefined = new(string.Empty, 0, int.MaxValue);

        public const string CsPrefix = "DEADBEEF";

        public const int CiPrefixMaxLenght = 20;

        /// <summary>
        ///     what Prefix should the file have
        /// </summary>
        public string Prefix { get; }

        /// <summary>
        ///     apparently there are different defaults for different shop-systems.
        /// </summary>
        public int MinSize { get; }

        /// <summary>
        ///     apparently there are different defaults for different shop-systems.
        /// </summary>
        public int MaxSize { get; }

        private PictureFileSize(string prefix, int minSize, int maxSize)
        {
            Prefix = prefix;
            MinSize = minSize;
            MaxSize = maxSize;
        }
    }
}
