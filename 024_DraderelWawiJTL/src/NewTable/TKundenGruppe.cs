namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using System.Collections.Generic;

    using Draderel.Common;
    using Draderel.Common.Database;
    using Draderel.Common.Exchange;
    using Draderel.Common.Interface;
    using Draderel.Wawi.JTL.Table;

    /// <summary>
    /// Repräsentiert einen Wawi KundenGruppe Eintrag.
    /// </summary>
    [Serializable]
    public sealed class TKundenGruppe : WawiTable, ITransformable<Kundengruppe>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TKundenGruppe"/> class.
        /// </summary>
        public TKundenGruppe()
             : base(typeof(Columns))
        {
        }

        /// <inheritdoc/>
        public override string TableName => "tKundenGruppe";

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            // This is a direct cast, not GetValue, so a missing value reads as null rather than a
            // default.
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        /// <summary>
        /// Gets or sets the Standard.
        /// </summary>
        public byte Standard
        {
            // GetValue<byte> is used for the numeric columns, while string columns are cast
            // directly.
            get => GetValue<byte>((int)Columns.Standard);
            set => this[(int)Columns.Standard] = value;
        }

        /// <summary>
        /// Gets or sets the ShopLogin.
        /// </summary>
        public byte ShopLogin
        {
            get => GetValue<byte>((int)Columns.ShopLogin);
            set => this[(int)Columns.ShopLogin] = value;
        }

        /// <summary>
        /// Gets or sets the NettoPreise.
        /// </summary>
        public byte NettoPreise
        {
            get => GetValue<byte>((int)Columns.NettoPreise);
            set => this[(int)Columns.NettoPreise] = value;
        }

        /// <summary>
        /// Gets or sets the Rabatt.
        /// </summary>
        public decimal Rabatt
        {
            get => GetValue<decimal>((int)Columns.Rabatt);
            set => this[(int)Columns.Rabatt] = value;
        }

        /// <summary>
        /// Gets or sets the KundenDrucktext.
        /// </summary>
        public int KundenDrucktext
        {
            get => GetValue<int>((int)Columns.KundenDrucktext);
            set => this[(int)Columns.KundenDrucktext] = value;
        }

        /// <inheritdoc/>
        protected override void RegisterColumns()
        {
            // The indices registered here must match the Columns enum values. The base constructor
            // receives typeof(Columns), so the two lists have to stay in step.
            RegisterColumn((int)Columns.ID, "kKundenGruppe");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Standard, "nStandard");
            RegisterColumn((int)Columns.ShopLogin, "nShopLogin");
            RegisterColumn((int)Columns.NettoPreise, "nNettoPreise");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.KundenDrucktext, "kKundenDrucktext");
        }

        /// <summary>
        /// Gets all KundenGruppen.
        /// </summary>
        /// <param name="wawi">A <see cref="DatabaseConnector"/>.</param>
        /// <returns>A List of <see cref="TKundenGruppe"/>.</returns>
        public static List<TKundenGruppe> GetAll(DatabaseConnector wawi)
        {
            // Results go through CachedExecute. Repeated calls may return cached rows rather than
            // re-reading the table.
            return CachedExecute<TKundenGruppe>(wawi, wawi.Select<TKundenGruppe>());
        }

        /// <summary>
        /// Gibt die id einer Standard-KundenGruppe zurück. Fallback ist die kKundenGruppe 1
        /// </summary>
        /// <param name="wawi">Die <see cref="DatabaseConnector"/>.</param>
        /// <returns>Die Id der Standard-KundenGruppe.</returns>
        public static long GetIdFromStandard(DatabaseConnector wawi)
        {
            // With nStandard = 1 on several rows, the highest kKundenGruppe wins through Top(1)
            // and the descending order. Only the ID column is fetched. If no row matches, the null
            // result falls through ?. to the fixed value 1.
            return CachedExecuteFirst<TKundenGruppe>(wawi, wawi.Select<TKundenGruppe>()
                                                               .Top(1)
                                                               .ExplicitColumns(TKundenGruppe.Columns.ID)
                                                               .Where(TKundenGruppe.Columns.Standard, 1)
                                                               .OrderByDesc(TKundenGruppe.Columns.ID))
                                                               ?.Id ?? 1;
        }

        /// <summary>
        /// Returns the Standard-KundenGruppe.
        /// </summary>
        /// <param name="wawi">Die <see cref="DatabaseConnector"/>.</param>
        /// <returns>Die KundenGruppe oder <c>null</c>.</returns>
        public static TKundenGruppe GetStandard(DatabaseConnector wawi)
        {
            // Unlike GetIdFromStandard, there is no ordering here, so with several standard rows
            // the one returned depends on the query result order. It returns null when none is
            // marked.
            return CachedExecuteFirst<TKundenGruppe>(wawi, wawi.Select<TKundenGruppe>()
                                                               .Where(TKundenGruppe.Columns.Standard, 1));
        }

        /// <summary>
        /// Gibt die KundenGruppe mit der KundengruppenId zurück.
        /// </summary>
        /// <param name="wawi">Die <see cref="DatabaseConnector"/>.</param>
        /// <param name="kundengruppenId">Die KundengruppenId.</param>
        /// <returns>Die KundenGruppe oder <c>null</c>.</returns>
        public static TKundenGruppe GetById(DatabaseConnector wawi, long kundengruppenId)
        {
            // The result is cached, so a group changed since the first lookup may still come back
            // in its old state.
            return CachedExecuteFirst<TKundenGruppe>(wawi, wawi.Select<TKundenGruppe>()
                                                               .Where(TKundenGruppe.Columns.ID, kundengruppenId));
        }

        /// <summary>
        /// Gets an existing <see cref="TKundenGruppe"/> based on your id parameter or null if not found.
        /// In case of not found returns the default/standard KundenGruppe or null if there is no default/standard KundenGruppe available.
        /// </summary>
        /// <param name="wawi">A <see cref="DatabaseConnector"/>.</param>
        /// <param name="shopSettingPreisAusKundengruppe">Id of the KundenGruppe.</param>
        /// <returns>A <see cref="TKundenGruppe"/>.</returns>
        public static TKundenGruppe GetOrStandard(DatabaseConnector wawi, long shopSettingPreisAusKundengruppe)
        {
            // If the id is unknown, the standard group is used. The result is null only when
            // neither exists.
            return GetById(wawi, shopSettingPreisAusKundengruppe) ?? GetStandard(wawi);
        }

        /// <summary>
        /// Fügt fehlende KundenGruppen hinzu.
        /// </summary>
        /// <param name="wawi">Die <see cref="DatabaseConnector"/>.</param>
        /// <param name="artikel">Der <see cref="Artikel"/>.</param>
        public static void AddKundenGruppen(DatabaseConnector wawi, Artikel artikel)
        {
            Dictionary<long, TArtikelSichtbarkeit> sichtbarkeiten = new Dictionary<long, TArtikelSichtbarkeit>();

            // The map is keyed by group id. If an article has duplicate visibility rows for one
            // group, the last one read is kept, which is enough because only key presence matters
            // below.
            foreach (TArtikelSichtbarkeit artikelSichtbarkeit in TArtikelSichtbarkeit.GetFromArtikel(wawi, artikel.WawiId))
            {
                sichtbarkeiten[artikelSichtbarkeit.KundenGruppe] = artikelSichtbarkeit;
            }

            // Groups that already have a visibility row for this article are skipped. Only the
            // rest are appended, so calling this twice adds the same groups again unless
            // artikel.KundenGruppen is checked elsewhere.
            foreach (var kundenGruppe in GetAll(wawi))
            {
                if (!sichtbarkeiten.ContainsKey(kundenGruppe.Id))
                {
                    // Only WawiId and Name are set, matching what Convert produces.
                    Kundengruppe neueSichtbarkeit = new Kundengruppe() { WawiId = kundenGruppe.Id, Name = kundenGruppe.Name };
                    artikel.KundenGruppen.Add(neueSichtbarkeit);
                }
            }
        }

        /// <summary>
        /// Konvertiert diese Instanz nach <see cref="ITransformable{OUT}"/>
        /// </summary>
        /// <returns>Das Objekt nach der Konvertierung.</returns>
        public Kundengruppe Convert()
        {
            // Only the id and name are carried over. Standard, discount and the other columns are
            // not part of the result.
            Kundengruppe kundengruppe = new Kundengruppe() { WawiId = this.Id, Name = Name };
            return kundengruppe;
        }

        /// <summary>
        /// Enthält die Spalten.
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// Entspricht der Spalte "kKundenGruppe".
            /// </summary>
            ID = 0,

            /// <summary>
            /// Entspricht der Spalte "cName".
            /// </summary>
            Name = 1,

            /// <summary>
            /// Entspricht der Spalte "nStandard".
            /// </summary>
            Standard = 2,

            /// <summary>
            /// Entspricht der Spalte "nShopLogin".
            /// </summary>
            ShopLogin = 3,

            /// <summary>
            /// Entspricht der Spalte "nNettoPreise".
            /// </summary>
            NettoPreise = 4,

            /// <summary>
            /// Entspricht der Spalte "fRabatt".
            /// </summary>
            Rabatt = 5,

            /// <summary>
            /// Entspricht der Spalte "kKundenDrucktext".
            /// </summary>
            KundenDrucktext = 6
        }
    }
}
