/*
 * Mapped record that holds raw bytes with a version string and key.
 */
namespace Draderel.Common.Interface
{
    public class Binary : MappingObject
    {
        public byte[] BinaryBytes { get; set; }

        public string Version { get; set; }

        public string Key { get; set; }
    }
}
