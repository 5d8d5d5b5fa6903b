using System;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Common.Database.Licence
{
    /// <summary>
    /// Represents a Record from the table tLicence
    /// </summary>
#if !DEBUG
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
#endif
    [Serializable()]
    public sealed class ULicence : UnicornTable
    {
        public ULicence() : base(typeof(Columns))
        {
        }

        public override string TableName => "tLicence";

        public string LicenceKey
        {
            get => (string)this[Columns.LicenceKey];
            set => this[Columns.LicenceKey] = value;
        }

        public string KdNr
        {
            get => (string)this[Columns.KdNr];
            set => this[Columns.KdNr] = value;
        }

        public string Inhaber
        {
            get => (string)this[Columns.Inhaber];
            set => this[Columns.Inhaber] = value;
        }

        public string Firma
        {
            get => (string)this[Columns.Firma];
            set => this[Columns.Firma] = value;
        }

        public string EMail
        {
            get => (string)this[Columns.EMail];
            set => this[Columns.EMail] = value;
        }

        public string Active
        {
            get => (string)this[Columns.Active];
            set => this[Columns.Active] = value;
        }

        public string Trial
        {
            get => (string)this[Columns.Trial];
            set => this[Columns.Trial] = value;
        }

        public string Startup
        {
            get => (string)this[Columns.Startup];
            set => this[Columns.Startup] = value;
        }

        public string Marktplace
        {
            get => (string)this[Columns.Marktplace];
            set => this[Columns.Marktplace] = value;
        }

        public string Brandfree
        {
            get => (string)this[Columns.Brandfree];
            set => this[Columns.Brandfree] = value;
        }

        public string Multishop
        {
            get => (string)this[Columns.Multishop];
            set => this[Columns.Multishop] = value;
        }

        public string TextSpinning
        {
            get => (string)this[Columns.TextSpinning];
            set => this[Columns.TextSpinning] = value;
        }

        public string komBASSerial
        {
            get => (string)this[Columns.komBASSerial];
            set => this[Columns.komBASSerial] = value;
        }

        public string Katalogdaten
        {
            get => (string)this[Columns.Katalogdaten];
            set => this[Columns.Katalogdaten] = value;
        }

        public string EANVerwaltung
        {
            get => (string)this[Columns.EANVerwaltung];
            set => this[Columns.EANVerwaltung] = value;
        }

        public string Benachrichtigung
        {
            get => (string)this[Columns.Benachrichtigung];
            set => this[Columns.Benachrichtigung] = value;
        }

        public string Preisanpassung
        {
            get => (string)this[Columns.Preisanpassung];
            set => this[Columns.Preisanpassung] = value;
        }

        public string InactiveReason
        {
            get => (string)this[Columns.InactiveReason];
            set => this[Columns.InactiveReason] = value;
        }

        public string LastValidate
        {
            get => (string)this[Columns.LastValidate];
            set => this[Columns.LastValidate] = value;
        }

        public string SyncFailure
        {
            get => (string)this[Columns.SyncFailure];
            set => this[Columns.SyncFailure] = value;
        }

        public string Pruefsumme
        {
            get => (string)this[Columns.Pruefsumme];
            set => this[Columns.Pruefsumme] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "id");
            RegisterColumn((int)Columns.LicenceKey, "cLicenceKey");
            RegisterColumn((int)Columns.KdNr, "cKdNr");
            RegisterColumn((int)Columns.Inhaber, "cInhaber");
            RegisterColumn((int)Columns.Firma, "cFirma");
            RegisterColumn((int)Columns.EMail, "cEMail");
            RegisterColumn((int)Columns.Active, "bActive");
            RegisterColumn((int)Columns.Trial, "bTrial");
            RegisterColumn((int)Columns.Startup, "bStartup");
            RegisterColumn((int)Columns.Marktplace, "cMarketplace");
            RegisterColumn((int)Columns.Brandfree, "bBrandfree");
            RegisterColumn((int)Columns.Multishop, "bMultishop");
            RegisterColumn((int)Columns.TextSpinning, "bTextSpinning");
            RegisterColumn((int)Columns.komBASSerial, "ckomBASSerial");
            RegisterColumn((int)Columns.Katalogdaten, "bKatalogdaten");
            RegisterColumn((int)Columns.EANVerwaltung, "bEANVerwaltung");
            RegisterColumn((int)Columns.Benachrichtigung, "bBenachrichtigung");
            RegisterColumn((int)Columns.Preisanpassung, "bPreisanpassung");
            RegisterColumn((int)Columns.InactiveReason, "cInactiveReason");
            RegisterColumn((int)Columns.LastValidate, "dLastValidate");
            RegisterColumn((int)Columns.SyncFailure, "kSyncFailure");
            RegisterColumn((int)Columns.Pruefsumme, "kPruefsumme");
        }

        private enum Columns
        {
            ID,
            LicenceKey,
            KdNr,
            Inhaber,
            Firma,
            EMail,
            Active,
            Trial,
            Startup,
            Marktplace,
            Brandfree,
            Multishop,
            TextSpinning,
            komBASSerial,
            Katalogdaten,
            EANVerwaltung,
            Benachrichtigung,
            Preisanpassung,
            InactiveReason,
            LastValidate,
            SyncFailure,
            Pruefsumme
        }
    }
}
