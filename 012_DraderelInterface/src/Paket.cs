namespace Draderel.Interface
{
    /// <summary>
    /// Angaben einer Package des Artikel
    /// </summary>
    public class Paket
    {
        /// <summary>
        /// Länge des Pakets
        /// </summary>
        public int Length
        {
            get;
            set;
        }

        /// <summary>
        /// Breite des Pakets
        /// </summary>
        public int With
        {
            // Holds the package width despite the property name.
            get;
            set;
        }

        /// <summary>
        /// Höhe des Pakets
        /// </summary>
        public int Height
        {
            get;
            set;
        }

        /// <summary>
        /// Gewicht des Pakets
        /// </summary>
        public int Weight
        {
            // No unit is stated for the dimensions or the weight.
            get;
            set;
        }

        /// <summary>
        /// Referenz der Bilddaten des Pakets
        /// </summary>
        public int PictureId
        {
            // Refers to the image data by id, not by file.
            get;
            set;
        }

        /// <summary>
        /// Beschreibung des Bilddaten des Pakets
        /// </summary>
        public string Description
        {
            get;
            set;
        }
    }
}
