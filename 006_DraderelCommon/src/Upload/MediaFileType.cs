/*
 * Lists media file types numbered 0 to 12; Undefiniert is an alias sharing unknown's value 9.
 */
namespace Draderel.Common.Upload
{
    public enum MediaFileType
    {
        JPG,
        PNG,
        GIF,
        BMP,
        TIFF,
        CSV,
        TXT,
        XML,
        HTML,
        unknown,
        URLPLAIN,
        URLHTML,
        ZIP,
        Undefiniert = unknown,

    }
}
