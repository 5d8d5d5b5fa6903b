/*
 * Maps the customer group table, converts a row into the exchange type Kundengruppe, and resolves
 * groups for articles and customers. Get and GetIdFromStandard both fall back to the group flagged
 * Standard = 1 with the highest ID. AddKundenGruppen reads article visibility rows to decide which
 * groups to add to an article.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
	public sealed class TKundenGruppe : WawiTable, ITransformable<Kundengruppe>
	{
        public override string TableName => "tKundenGruppe";

        public TKundenGruppe()
            : base(typeof(Columns))
        {
        }

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        public byte Standard
        {
            get => GetValue<byte>((int)Columns.Standard);
            set => this[(int)Columns.Standard] = value;
        }

        public byte ShopLogin
        {
            get => GetValue<byte>((int)Columns.ShopLogin);
            set => this[(int)Columns.ShopLogin] = value;
        }

        public byte NettoPreise
        {
            get => GetValue<byte>((int)Columns.NettoPreise);
            set => this[(int)Columns.NettoPreise] = value;
        }

        public float Rabatt
        {
            get => GetValue<float>((int)Columns.Rabatt);
            set => this[(int)Columns.Rabatt] = value;
        }

        private enum Columns
        {
            ID,
            Name,
            Standard,
            ShopLogin,
            NettoPreise,
            Rabatt
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKundenGruppe");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Standard, "nStandard");
            RegisterColumn((int)Columns.ShopLogin, "nShopLogin");
            RegisterColumn((int)Columns.NettoPreise, "nNettoPreise");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
        }

		/// <summary>
		/// Collects the article's TArtikelSichtbarkeit rows keyed by customer group, then adds
		/// every group that has no such row to artikel.KundenGruppen. Example: with groups 1, 2 and
		/// 3 and a visibility row only for group 2, groups 1 and 3 are added. Repeated rows for one
		/// group overwrite each other and leave the key set unchanged.
		/// </summary>
		public static void AddKundenGruppen(DatabaseConnector wawi, Common.Artikel artikel)
		{
			var kundenGruppen = new Dictionary<long, TArtikelSichtbarkeit>();
			foreach (TArtikelSichtbarkeit sichtbarkeit in wawi.Select<TArtikelSichtbarkeit>().Where(TArtikelSichtbarkeit.Columns.Artikel, artikel.WawiId).Execute())
			{
				kundenGruppen[sichtbarkeit.KundenGruppe] = sichtbarkeit;
			}

			foreach (TKundenGruppe gruppe in wawi.Select<TKundenGruppe>().Execute())
			{
				if (!kundenGruppen.ContainsKey(gruppe.Id))
				{
					Kundengruppe kundenGruppe = new Kundengruppe {WawiId = gruppe.Id, Name = gruppe.Name};
					artikel.KundenGruppen.Add(kundenGruppe);
				}
			}
		}

		/// <summary>
		/// The default of -1, like any id of zero or below, skips the direct lookup. An unknown id
		/// also falls through to the standard group with the highest ID. Null comes back only if no
		/// group has Standard = 1.
		/// </summary>
		public static TKundenGruppe Get(DatabaseConnector wawi, long idKundenGruppe = -1)
		{
			TKundenGruppe kundenGruppe = null;
			if (idKundenGruppe > 0)
			{
				kundenGruppe = wawi.Select<TKundenGruppe>().Where(Columns.ID, idKundenGruppe).ExecuteFirst();
			}

			if (kundenGruppe == null)
			{
				kundenGruppe = wawi.Select<TKundenGruppe>().Where(Columns.Standard, 1).OrderByDesc(Columns.ID).ExecuteFirst();
			}

			return kundenGruppe;
		}

		public static long GetIdFromStandard(DatabaseConnector wawi)
		{
			TKundenGruppe kundenGruppe = wawi.Select<TKundenGruppe>().Top(1).ExplicitColumns(Columns.ID).Where(Columns.Standard, 1).OrderByDesc(Columns.ID).ExecuteFirst();
			// Reads only the ID column of the highest-ID standard group. With no standard group
			// the result is 1, so callers get a number even on an empty table.
			return kundenGruppe?.Id ?? 1L;
		}

		public Kundengruppe Convert()
		{
			Kundengruppe kundengruppe = new Kundengruppe();
			kundengruppe.WawiId = Id;
			kundengruppe.Name = Name;

			return kundengruppe;
		}
	}
}
