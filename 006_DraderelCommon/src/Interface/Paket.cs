/*
 * Carries a package's dimensions and weight as integers, plus a picture ID and a description.
 */
namespace Draderel.Common.Interface
{
    public class Paket
    {
        public int Length { get; set; }
        public int With { get; set; }
        public int Height { get; set; }
        public int Weight { get; set; }

        public int PictureId { get; set; }

        public string Description { get; set; }
    }
}
