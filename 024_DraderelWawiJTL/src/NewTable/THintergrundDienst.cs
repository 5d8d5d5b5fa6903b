/*
 * Gives read-only access to tHintergrundDienst, a table without a key column. Its properties
 * decode n-prefixed int columns as flags, plus nSek as an int. IsEnabled is the one query here. It
 * asks TVersion whether the shop's Wawi is old. If so, it delegates to the class of the same name
 * in Draderel.Wawi.JTL.Table; otherwise it reads nAktiv itself.
 */
using System;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class THintergrundDienst : WawiTable
    {
        public THintergrundDienst() : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "tHintergrundDienst"; }
        }

        /// <summary>
        /// The enum has no ID member, so rows carry no key column and HasId reports false.
        /// </summary>
        public override bool HasId
        {
            get { return false; }
        }

        /// <summary>
        /// Index order must match RegisterColumns. Sek is index 0 here because there is no ID slot.
        /// </summary>
        private enum Columns
        {
            Sek,
            KeinShop,
            KundenUpdate,
            Aktiv,
            ReDrucken,
            WebshopAuftrag,
            KeinEbay,
            EbaySmall,
            EbayAuftrag,
            KeinAmazon,
            AmazonAuftrag,
            EbayBestand,
            Waehrung,
            Repricer,
            RetourenErstellen,
            UpdateBilderBeschreibung,
            KeinFulfillment,
            KeinZahlungsabgleich
        }

        /// <summary>
        /// No property has a setter, so through this class the values can only be read.
        /// </summary>
        public int Sek
        {
            get { return GetValue<int>((int)Columns.Sek); }
        }

        /// <summary>
        /// Every flag, including the Kein* ones, is decoded with DecodeIntBool from its own column.
        /// A set nKeinShop therefore reads as true, with no inversion.
        /// </summary>
        public bool KeinShop
        {
            get { return DecodeIntBool((int)Columns.KeinShop); }
        }

        public bool KundenUpdate
        {
            get { return DecodeIntBool((int)Columns.KundenUpdate); }
        }

        public bool Aktiv
        {
            get { return DecodeIntBool((int)Columns.Aktiv); }
        }

        public bool ReDrucken
        {
            get { return DecodeIntBool((int)Columns.ReDrucken); }
        }

        public bool WebshopAuftrag
        {
            get { return DecodeIntBool((int)Columns.WebshopAuftrag); }
        }

        public bool KeinEbay
        {
            get { return DecodeIntBool((int)Columns.KeinEbay); }
        }

        public bool EbaySmall
        {
            get { return DecodeIntBool((int)Columns.EbaySmall); }
        }

        public bool EbayAuftrag
        {
            get { return DecodeIntBool((int)Columns.EbayAuftrag); }
        }

        public bool KeinAmazon
        {
            get { return DecodeIntBool((int)Columns.KeinAmazon); }
        }

        public bool AmazonAuftrag
        {
            get { return DecodeIntBool((int)Columns.AmazonAuftrag); }
        }

        public bool EbayBestand
        {
            get { return DecodeIntBool((int)Columns.EbayBestand); }
        }

        public bool Waehrung
        {
            get { return DecodeIntBool((int)Columns.Waehrung); }
        }

        public bool Repricer
        {
            get { return DecodeIntBool((int)Columns.Repricer); }
        }

        public bool RetourenErstellen
        {
            get { return DecodeIntBool((int)Columns.RetourenErstellen); }
        }

        public bool UpdateBilderBeschreibung
        {
            get { return DecodeIntBool((int)Columns.UpdateBilderBeschreibung); }
        }

        public bool KeinFulfillment
        {
            get { return DecodeIntBool((int)Columns.KeinFulfillment); }
        }

        public bool KeinZahlungsabgleich
        {
            get { return DecodeIntBool((int)Columns.KeinZahlungsabgleich); }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Sek, "nSek");
            RegisterColumn((int)Columns.KeinShop, "nKeinShop");
            RegisterColumn((int)Columns.KundenUpdate, "nKundenupdate");
            RegisterColumn((int)Columns.Aktiv, "nAktiv");
            RegisterColumn((int)Columns.ReDrucken, "nReDrucken");
            RegisterColumn((int)Columns.WebshopAuftrag, "nWebshopAuftrag");
            RegisterColumn((int)Columns.KeinEbay, "nKeinEbay");
            RegisterColumn((int)Columns.EbaySmall, "nEbaySmall");
            RegisterColumn((int)Columns.EbayAuftrag, "nEbayAuftrag");
            RegisterColumn((int)Columns.KeinAmazon, "nKeinAmazon");
            RegisterColumn((int)Columns.AmazonAuftrag, "nAmazonAuftrag");
            RegisterColumn((int)Columns.EbayBestand, "nEbayBestand");
            RegisterColumn((int)Columns.Waehrung, "nWaehrung");
            RegisterColumn((int)Columns.Repricer, "nRepricer");
            RegisterColumn((int)Columns.RetourenErstellen, "nRetourenErstellen");
            RegisterColumn((int)Columns.UpdateBilderBeschreibung, "nUpdateBilderBeschreibung");
            RegisterColumn((int)Columns.KeinFulfillment, "nKeinFulfillment");
            RegisterColumn((int)Columns.KeinZahlungsabgleich, "nKeinZahlungsabgleich");
        }

        /// <summary>
        /// Fetches only nAktiv from the first row and bypasses the cache, so a changed setting is
        /// seen on the next call. An empty table yields false through the null-conditional and ??
        /// false.
        /// </summary>
        private static bool IsEnabled(DatabaseConnector wawi)
        {
            return wawi.Select<THintergrundDienst>().WithoutCache().ExplicitColumns(Columns.Aktiv).ExecuteFirst()?.Aktiv ?? false;
        }

        /// <summary>
        /// Wawis that TVersion.IsOld reports as old for shop.Id are routed to
        /// Table.THintergrundDienst.IsEnabled. All others use the single-argument overload above.
        /// shop must not be null, because shop.Id is read first.
        /// </summary>
        public static bool IsEnabled(DatabaseConnector wawi, UShop shop)
        {
            if (Table.TVersion.IsOld(wawi, shop.Id))
            {
                return Table.THintergrundDienst.IsEnabled(wawi);
            }
            else
            {
                return IsEnabled(wawi);
            }
        }
    }
}
