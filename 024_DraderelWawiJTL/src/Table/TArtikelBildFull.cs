using System;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Repräsentation der Tabelle tArtikelBild der JTL-Wawi. Sollte mit der Klasse
    /// <see cref="TArtikelBildContent"/> gemeinsam verwendet werden. Letztere
    /// liest die meisten Spalten ohne die Bilder, die sich wegen ihrer Größe nicht
    /// für eine Listenabfrage eignen. Und die Instanzen der Klasse TArtikelBildFull
    /// soll man stattdessen nutzen, wenn die Bilder nur einzeln abgefragt werden.
    /// </summary>
    [Serializable]
    public sealed class TArtikelBildFull : WawiTable
    {
        /// <summary>
        /// This shares tArtikelBild with TArtikelBildContent; this class maps every column,
        /// including the picture bytes.
        /// </summary>
        public override string TableName => "tArtikelBild";

        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// The enum order is the column index order used by RegisterColumns below, so the two
            /// must stay in step.
            /// </summary>
            ID,
            Artikel,
            Path,
            Pict,
            Size,
            DelInet,
            Inet,
            Nr,
            InetPict,
            Mod,
            MainArtikelBild
        }

        #endregion

        #region Constructors

        /// <summary>
        /// initialisiert eine neue Instanz der TArtikelBildFull-Klasse
        /// </summary>
        public TArtikelBildFull()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Die ID des Artikel
        /// </summary>
        public int Artikel
        {
            // kArtikel is read as int here, while other tables in this set read some keys as long.
            get => GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        /// <summary>
        /// Pfad des lokalen Bildes falls es lokal gespeichert ist
        /// </summary>
        public string Path
        {
            get => (string)this[(int)Columns.Path];
            set => this[(int)Columns.Path] = value;
        }

        /// <summary>
        /// Das Bild als byte array
        /// </summary>
        public byte[] Pict
        {
            // This holds the full image bytes, so loading many rows through this class pulls every
            // picture into memory.
            get => (byte[])this[(int)Columns.Pict];
            set => this[(int)Columns.Pict] = value;
        }

        /// <summary>
        /// Die Datei groesse
        /// </summary>
        public int Size
        {
            get => GetValue<int>((int)Columns.Size);
            set => this[(int)Columns.Size] = value;
        }

        /// <summary>
        /// Der Name des Bildes in der Shop Datenbank
        /// </summary>
        public string DelInet
        {
            get => (string)this[(int)Columns.DelInet];
            set => this[(int)Columns.DelInet] = value;
        }

        /// <summary>
        /// URL zum Bild im eingebundenen Shop
        /// </summary>
        public string Inet
        {
            get => (string)this[(int)Columns.Inet];
            set => this[(int)Columns.Inet] = value;
        }

        /// <summary>
        /// Nummer des Bildes zum Artikel
        /// </summary>
        public byte Nr
        {
            // nNr is read as byte, which holds values from 0 to 255.
            get => GetValue<byte>((int)Columns.Nr);
            set => this[(int)Columns.Nr] = value;
        }

        /// <summary>
        /// URL zur Bilddatei
        /// </summary>
        public string InetPict
        {
            get => (string)this[(int)Columns.InetPict];
            set => this[(int)Columns.InetPict] = value;
        }

        /// <summary>
        /// Datum und Zeit der letzten Änderung
        /// </summary>
        public string Mod
        {
            // dMod is mapped as a string, not as DateTime, so the cast fails if the driver returns
            // a DateTime value.
            get => (string)this[(int)Columns.Mod];
            set => this[(int)Columns.Mod] = value;
        }

        /// <summary>
        /// ID des Hauptartikelbilds welches zu einer Variation geladen wurde
        /// </summary>
        public int MainArtikelBild
        {
            get => GetValue<int>((int)Columns.MainArtikelBild);
            set => this[(int)Columns.MainArtikelBild] = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// registriert alle in diese Klasse vorhandenen Spalten
        /// </summary>
        protected override void RegisterColumns()
        {
            // kArtikelBild is registered as the ID; no public property exposes it here.
            RegisterColumn((int)Columns.ID, "kArtikelBild");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Path, "cPath");
            RegisterColumn((int)Columns.Pict, "pict");
            RegisterColumn((int)Columns.Size, "nSize");
            RegisterColumn((int)Columns.DelInet, "cDelInet");
            RegisterColumn((int)Columns.Inet, "cInet");
            RegisterColumn((int)Columns.Nr, "nNr");
            RegisterColumn((int)Columns.InetPict, "cInetPict");
            RegisterColumn((int)Columns.Mod, "dMod");
            RegisterColumn((int)Columns.MainArtikelBild, "kMainArtikelBild");
        }
        #endregion
    }
}
