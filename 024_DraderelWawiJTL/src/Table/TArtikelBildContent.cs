using System;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Stellt die Bilder eines Artikels dar. Sollte mit der Klasse
    /// <see cref="TArtikelBild"/> gemeinsam verwendet werden. Letztere
    /// liest die meisten Spalten ohne die Bilder, die sich wegen ihrer Größe nicht
    /// für eine Listenabfrage eignen. Und die Instanzen der Klasse TArtikelBildContent
    /// soll man eher nutzen, wenn die Bilder nur einzeln abgefragt werden.
    /// </summary>
    [Serializable]
    public sealed class TArtikelBildContent : WawiTable
    {
        #region Enums

        /// <summary>
        /// Enum mit den vordefinierten Spalten
        /// </summary>
        private enum Columns
        {
            /// <summary>
            /// The ID and the picture are the only columns mapped, so loading one row fetches only
            /// these two.
            /// </summary>
            ID,
            Pict
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Standardkonstruktor der Tabellenklasse
        /// </summary>
        public TArtikelBildContent()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The table name is shared with the classes that read the other tArtikelBild columns.
        /// </summary>
        public override string TableName => "tArtikelBild";

        public byte[] Pict
        {
            // A direct cast, so this returns null when pict is NULL.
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
            // kArtikelBild is the key that LoadImageData filters on.
            RegisterColumn((int)Columns.ID, "kArtikelBild");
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

            // An image already loaded is never fetched again.
            if (artikelBild.Image != null && artikelBild.Image.Length > 0)
                return;

            // Images that come from a property value are read from tEigenschaftWertPict instead.
            // The same flags are passed on, so both paths behave alike.
            if (artikelBild.FromEigenschaftWertPicT)
            {
                TEigenschaftWertPictContent.LoadImageData(wawi, artikelBild, marketplaceUseImageUpload, removeTransparency);
                return;
            }

            // If no row matches, artikelBild.Image stays unchanged.
            var artikelBildPictContent = wawi.Select<TArtikelBildContent>().Where(Columns.ID, artikelBild.WawiId).ExecuteFirst();
            if (artikelBildPictContent == null)
                return;

            var image = artikelBildPictContent.Pict;
            if (image == null)
                return;

            if (removeTransparency)
            {
                // The test is case-sensitive on Hash; anything other than lower-case .jpg or .jpeg
                // is converted.
                if (artikelBild.Hash.EndsWith(".jpg") || artikelBild.Hash.EndsWith(".jpeg"))
                {
                    artikelBild.Image = image;
                }
                else
                {
                    Image orgImage = null;
                    try
                    {
                        // On InvalidOperationException, Image keeps its earlier empty value.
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
                        // This disposes the last image assigned to orgImage.
                        orgImage?.Dispose();
                    }
                }
            }
            else
            {
                // Without removeTransparency, the stored bytes are used unchanged.
                artikelBild.Image = image;
            }
        }
        #endregion
    }
}
