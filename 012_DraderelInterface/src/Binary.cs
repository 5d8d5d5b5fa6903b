/*
 * MappingObject holding a byte array together with a version string and a key.
 */
namespace Draderel.Interface
{
    public class Binary : MappingObject
    {
        public byte[] BinaryBytes { get; set; }
        public string Version { get; set; }
        public string Key { get; set; }
    }
}
