using System;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Stellt die Bilder einer Eigenschaft dar. Sollte mit der Klasse
    /// <see cref="TEigenschaftWertPict"/> gemeinsam verwendet werden. Letztere
    /// liest die meisten Spalten ohne die Bilder, die sich wegen ihrer Größe nicht
    /// für eine Listenabfrage eignen. Und die Instanzen der Klasse TEigenschaftWertPictContent
    /// soll man eher nutzen, wenn die Bilder nur einzeln abgefragt werden.
    /// </summary>
    [Serializable]
    public sealed class TEigenschaftWertPictContent : WawiTable
    {
        #region Enums

        /// <summary>
        /// Enum mit den vordefinierten Spalten
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// This shares tEigenschaftWertPict with a class that leaves out the picture column, so
            /// only the key and the image bytes are mapped here.
            /// </summary>
            ID,
            Pict
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Standardkonstruktor der Tabellenklasse
        /// </summary>
        public TEigenschaftWertPictContent()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The table name is shared with the list class; this class reads only the large picture
        /// column, one row at a time.
        /// </summary>
        public override string TableName => "tEigenschaftWertPict";

        public byte[] Pict
        {
            // A direct cast, so this returns null when the cell holds no value.
            get { return (byte[])this[(int)Columns.Pict]; }
            set { this[(int)Columns.Pict] = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registriert alle Tabellenspalten
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kEigenschaftWertPict");
            RegisterColumn((int)Columns.Pict, "pict");
        }

        /// <summary>
        /// lädt für das angegebene ArtikelBild das Bild und speichert es direkt in dem übergebenen Objekt.
        /// </summary>
        public static void LoadImageData(Common.Database.DatabaseConnector wawi, Common.ArtikelBild artikelBild, bool marketplaceUseImageUpload = false, bool removeTransparency = true)
        {
            //Wenn der Marktplatz Upload verwendet -> Bild von WaWi nicht benötigt. Wird sowieso in Ini berechnet aus dem Cache
            if (marketplaceUseImageUpload && artikelBild.Url.HasContent())
                return;

            // An image already loaded is never read again, so repeated calls cost one query at
            // most.
            if (artikelBild.Image != null && artikelBild.Image.Length > 0)
                return;

            // The picture is looked up by the image's WawiId as kEigenschaftWertPict; if no row
            // matches, the image stays untouched.
            var artikelBildPictContent = wawi.Select<TEigenschaftWertPictContent>().Where(Columns.ID, artikelBild.WawiId).ExecuteFirst();
            if (artikelBildPictContent == null)
                return;

            var image = artikelBildPictContent.Pict;
            if (image == null)
                return;

            if (removeTransparency)
            {
                // The suffix test is case-sensitive, so ".JPG" or ".png" goes through the
                // conversion branch.
                if (artikelBild.Hash.EndsWith(".jpg") || artikelBild.Hash.EndsWith(".jpeg"))
                {
                    artikelBild.Image = image;
                }
                else
                {
                    Image orgImage = null;
                    try
                    {
                        // If any step here throws InvalidOperationException, artikelBild.Image
                        // keeps its previous, empty value.
                        orgImage = ImageUtils.TryToImage(image);
                        orgImage = ImageUtils.RemoveTransparencyAndChangeToJpeg(orgImage);
                        artikelBild.Image = ImageUtils.ImageToByteArray(orgImage);
                    }
                    catch (InvalidOperationException)
                    {
                        /*Image maxlength, should not be here*/
                    }
                    finally
                    {
                        // This disposes whichever image orgImage points to last: the converted one
                        // if conversion succeeded, otherwise the decoded original.
                        orgImage?.Dispose();
                    }
                }
            }
            else
            {
                // With removeTransparency off, the stored bytes are passed through unchanged in
                // whatever format they are.
                artikelBild.Image = image;
            }
        }
        #endregion
    }
}
