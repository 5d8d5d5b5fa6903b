/*
 * Maps rows of tkontodaten, holding bank and card text fields together with Kunde and Lieferant
 * references, to typed properties; it has no query helpers of its own. Each Columns member is an
 * index that RegisterColumns binds to a database column and that the properties use to read and
 * write values.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    [Serializable]
    public sealed class TKontodaten : WawiTable
    {
        /// <summary>
        /// ID comes first at index 0 and has no property here. Reordering members would shift every
        /// index used below.
        /// </summary>
        public enum Columns
        {
            ID, Kunde, Lieferant, BankName, BLZ, KontoNr, KartenNr, Gueltigkeit, CVV,  KartenTyp, Inhaber, IBAN, BIC, Standard
        }

        #region Constructors

        public TKontodaten()
            : base(typeof(Columns))
        { }

        #endregion Constructors

        #region Table
        
        public override string TableName => "tkontodaten";

        #endregion Table

        #region Properties

        /// <summary>
        /// Kunde and Lieferant are separate integer references, and nothing in this class requires
        /// one or the other to be set.
        /// </summary>
        public int Kunde
        {
            get => this.GetValue<int>((int)Columns.Kunde);
            set => this[(int)Columns.Kunde] = value;
        }
        public int Lieferant
        {
            get => this.GetValue<int>((int)Columns.Lieferant);
            set => this[(int)Columns.Lieferant] = value;
        }
        /// <summary>
        /// All text fields, BLZ, KontoNr, KartenNr, Gueltigkeit and CVV included, are plain strings
        /// read by a direct cast, with no formatting or checks in this class.
        /// </summary>
        public string BankName
        {
            get => (string)this[(int)Columns.BankName];
            set => this[(int)Columns.BankName] = value;
        }
        public string BLZ
        {
            get => (string)this[(int)Columns.BLZ];
            set => this[(int)Columns.BLZ] = value;
        }
        public string KontoNr
        {
            get => (string)this[(int)Columns.KontoNr];
            set => this[(int)Columns.KontoNr] = value;
        }
        public string KartenNr
        {
            get => (string)this[(int)Columns.KartenNr];
            set => this[(int)Columns.KartenNr] = value;
        }
        public string Gueltigkeit
        {
            get => (string)this[(int)Columns.Gueltigkeit];
            set => this[(int)Columns.Gueltigkeit] = value;
        }
        public string CVV
        {
            get => (string)this[(int)Columns.CVV];
            set => this[(int)Columns.CVV] = value;
        }
        public string KartenTyp
        {
            get => (string)this[(int)Columns.KartenTyp];
            set => this[(int)Columns.KartenTyp] = value;
        }
        public string Inhaber
        {
            get => (string)this[(int)Columns.Inhaber];
            set => this[(int)Columns.Inhaber] = value;
        }
        public string IBAN
        {
            get => (string)this[(int)Columns.IBAN];
            set => this[(int)Columns.IBAN] = value;
        }
        public string BIC
        {
            get => (string)this[(int)Columns.BIC];
            set => this[(int)Columns.BIC] = value;
        }
        /// <summary>
        /// Read as an int through GetValue, unlike the bool conversion used for TKonfigitem.Name.
        /// </summary>
        public int Standard
        {
            get => this.GetValue<int>((int)Columns.Standard);
            set => this[(int)Columns.Standard] = value;
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Binds all fourteen members to their column names, with the ID member mapping to
        /// kKontoDaten.
        /// </summary>
        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kKontoDaten");
            this.RegisterColumn((int)Columns.Kunde, "kKunde");
            this.RegisterColumn((int)Columns.Lieferant, "kLieferant");
            this.RegisterColumn((int)Columns.BankName, "cBankName");
            this.RegisterColumn((int)Columns.BLZ, "cBLZ");
            this.RegisterColumn((int)Columns.KontoNr, "cKontoNr");
            this.RegisterColumn((int)Columns.KartenNr, "cKartenNr");
            this.RegisterColumn((int)Columns.Gueltigkeit, "cGueltigkeit");
            this.RegisterColumn((int)Columns.CVV, "cCVV");
            this.RegisterColumn((int)Columns.KartenTyp, "cKartenTyp");
            this.RegisterColumn((int)Columns.Inhaber, "cInhaber");
            this.RegisterColumn((int)Columns.IBAN, "cIBAN");
            this.RegisterColumn((int)Columns.BIC, "cBIC");
            this.RegisterColumn((int)Columns.Standard, "nStandard");
        }

        #endregion Methods
    }
}
