/*
 * Implements a batch marketplace connector whose operations all complete locally. Every article,
 * variant, category, shipping and cancellation call marks each passed task successful without
 * sending anything, reads return one empty object or empty lists, and credential checks return
 * false. The working logic is configuration and error handling: the constructor restricts payment
 * types, OnCreate sets the purge order, MapError translates numeric codes into ItemError values,
 * and HandleError reacts to one code by deleting the article and rebuilding its database record.
 * Because DeleteArtikel invokes the success callback synchronously, that rebuild finishes before
 * HandleError returns.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Marketplace.Enums;
using Draderel.Utils;

namespace Draderel.Marketplace.MeinPaket
{
	public class MeinPaketConnector : BatchMarketplaceConnector
	{
		/// <summary>
		/// Overrides the base batch size with 20; the base class decides how this value is used
		/// when splitting work.
		/// </summary>
		protected override int BatchSize { get; }=20;
		public override int SuppressMinutes { get; } = 30;

		/// <summary>
		/// Kind of value an entry in AllowedAttributes takes, either numeric or free text.
		/// </summary>
		public enum ValueType
		{
			Number,Text
		}

		/// <summary>
		/// Attribute names accepted by this connector, each tagged with its value type; a lookup by
		/// a name outside this set finds no entry.
		/// </summary>
		public readonly Dictionary<string, ValueType> AllowedAttributes = new Dictionary<string, ValueType>() {
			{ "Farbe", ValueType.Text }, { "Größe", ValueType.Text }, { "Abmessung", ValueType.Text }, { "Radius", ValueType.Number }, { "Stärke", ValueType.Number }, { "Durchmesser", ValueType.Number }, { "Geschmacksrichtung", ValueType.Text }, { "Format", ValueType.Text }, { "Plattform", ValueType.Text }, { "Länge", ValueType.Number }, { "Breite", ValueType.Number }, { "Brustumfang", ValueType.Text }, { "Cup", ValueType.Text }, { "Anzahl", ValueType.Text }, { "Material", ValueType.Text }, { "Beschriftung", ValueType.Text }, { "Modell", ValueType.Text }, { "Zylinder", ValueType.Number }, { "Achse", ValueType.Number }, { "Abteilung", ValueType.Text }, { "Ärmellänge", ValueType.Text }, { "Fassung", ValueType.Text }, { "Hauptmaterial", ValueType.Text }, { "Herstellungsland", ValueType.Text }, { "Geschwindigkeitsindex", ValueType.Text }, { "Höhe", ValueType.Text }, { "Jahr", ValueType.Number }, { "Kollektion", ValueType.Text }, { "Kragenform", ValueType.Text }, { "Marke", ValueType.Text }, { "Motiv", ValueType.Text }, { "Optik", ValueType.Text }, { "Sets", ValueType.Text }, { "Sprache", ValueType.Text }, { "Stil", ValueType.Text }, { "Typ", ValueType.Text }, { "Mahlgrad", ValueType.Text }, { "Gewicht", ValueType.Text }
		};

		/// <summary>
		/// Passes the shop, display name and feature set to the base connector.
		/// </summary>
		public MeinPaketConnector(UShop shop): base(shop, "Mein Paket", new[] {
			Features.Artikel, Features.Preis, Features.Bestand, Features.Lieferzeit, Features.Marke, Features.Bilder, Features.BasisProdukt, Features.Beschreibung, Features.AttributSets, Features.Matching, Features.PflegeArtikel, Features.EAN, Features.Marke, Features.Kategorien, Features.KategorieSet, Features.Bestellungen, Features.Abschluss, Features.BestellStatus }
		)
		{
			// Clearing before adding leaves Vorkasse as the only supported payment type, whatever
			// the base constructor registered.
			SupportedZahlungsarten.Clear();
			SupportedZahlungsarten.Add(Zahlungsart.Vorkasse);
		}

		/// <summary>
		/// Static and shared by every instance; it starts empty.
		/// </summary>
		public static Dictionary<string, string> VersandklassenDic = new Dictionary<string, string>() { };

		public override void OnCreate()
		{
			base.OnCreate();
			// Assigned after base.OnCreate, so this value is the one left in place whatever the
			// base call sets.
			PurgeOrder = PurgeOrder.ArtikelKategorie;
		}

		/// <summary>
		/// Returns a fixed point in time rather than null, built anew on each read.
		/// </summary>
		public override DateTime? MarketplaceOfflineDateTime => new DateTime(2018, 12, 1, 23, 59, 59);

		/// <summary>
		/// Returns a new empty list on each access, so callers cannot share or fill a cached list.
		/// </summary>
		public override List<string> OnlyAllowedTags => new List<string>();

		/// <summary>
		/// The overloads with and without the retry flag all route to UploadArtikel, so adds and
		/// updates behave the same.
		/// </summary>
		public void AddArtikel(List<ResultTask<Artikel>> artikelList, bool retry) => UploadArtikel(artikelList, retry);
		public override void AddArtikel(List<ResultTask<Artikel>> artikelList) => UploadArtikel(artikelList);
		public void SetArtikel(List<ResultTask<Artikel>> artikelList, bool retry) => UploadArtikel(artikelList, retry);
		public override void SetArtikel(List<ResultTask<Artikel>> artikelList) => UploadArtikel(artikelList);

		/// <summary>
		/// Marks each task successful with an empty result, in list order; an empty list does
		/// nothing.
		/// </summary>
		void UploadArtikel(IEnumerable<ResultTask<Artikel>> artikelList, bool retry = true)
		{
			foreach (var resultTask in artikelList)
				resultTask.OnSuccess(string.Empty);
		}

		public override void SetArtikelQuick(List<ResultTask<Artikel>> artikelList)
		{
			// Forwards with storeResultInDb set to true.
			SetArtikelQuick(artikelList, true);
		}

		/// <summary>
		/// Completes every task with an empty success result, whatever storeResultInDb is.
		/// </summary>
		public void SetArtikelQuick(List<ResultTask<Artikel>> artikelList, bool storeResultInDb)
		{
			foreach (var resultTask in artikelList)
				resultTask.OnSuccess(string.Empty);
		}

		public void SetVakoArtikelQuick(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
		{
			// Forwards with storeResultInDb set to true.
			SetVakoArtikelQuick(artikel, vakoArtikelList, true);
		}

		public void SetVakoArtikelQuick(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList, bool storeResultInDb)
		{
			foreach (var resultTask in vakoArtikelList)
				resultTask.OnSuccess(string.Empty);
		}

		/// <summary>
		/// Invokes the callback exactly once with a new empty Artikel, whatever reverse is.
		/// </summary>
		public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
		{
			onArtikel(new Artikel());
		}

		/// <summary>
		/// Both DeleteArtikel overloads call OnSuccess synchronously for each task, which
		/// HandleError relies on to run its rebuild before returning.
		/// </summary>
		public void DeleteArtikel(List<ResultTask<Artikel>> artikelList, bool retry)
		{
			foreach (var resultTask in artikelList)
				resultTask.OnSuccess(string.Empty);
		}

		public override void DeleteArtikel(List<ResultTask<Artikel>> artikelList)
		{
			foreach (var resultTask in artikelList)
				resultTask.OnSuccess(string.Empty);
		}

		/// <summary>
		/// Each variant overload below completes every task with an empty success result; the
		/// parent article argument is not read.
		/// </summary>
		public void AddVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList, bool retry)
		{
			foreach (var resultTask in vakoArtikelList)
				resultTask.OnSuccess(string.Empty);
		}

		public override void AddVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
		{
			foreach (var resultTask in vakoArtikelList)
				resultTask.OnSuccess(string.Empty);			
		}

		public void SetVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList, bool retry)
		{
			foreach (var resultTask in vakoArtikelList)
				resultTask.OnSuccess(string.Empty);
		}

		public override void SetVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
		{
			foreach (var resultTask in vakoArtikelList)
				resultTask.OnSuccess(string.Empty);
		}

		public void DeleteVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList, bool retry)
		{
			foreach (var resultTask in vakoArtikelList)
				resultTask.OnSuccess(string.Empty);
		}

		public override void DeleteVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
		{
			foreach (var resultTask in vakoArtikelList)
				resultTask.OnSuccess(string.Empty);
		}

		/// <summary>
		/// Category adds, updates and deletes complete every task with an empty success result in
		/// list order.
		/// </summary>
		public override void AddKategorie(List<ResultTask<Kategorie>> kategorien)
		{
			foreach (var resultTask in kategorien)
				resultTask.OnSuccess(string.Empty);
		}

		public override void SetKategorie(List<ResultTask<Kategorie>> kategorieList)
		{
			foreach (var resultTask in kategorieList)
				resultTask.OnSuccess(string.Empty);
		}

		/// <summary>
		/// Invokes the callback exactly once with a new empty Kategorie, whatever reverse is.
		/// </summary>
		public override void GetKategorie(Action<Kategorie> onKategorie, bool reverse)
		{
			onKategorie(new Kategorie());
		}

		public override void DeleteKategorie(List<ResultTask<Kategorie>> kategorieList)
		{
			foreach (var resultTask in kategorieList)
				resultTask.OnSuccess(string.Empty);
		}

		/// <summary>
		/// Performs no closing work.
		/// </summary>
		public override void Finish()
		{
		}

		/// <summary>
		/// Returns a new empty order list on each access.
		/// </summary>
		public override List<Bestellung> Bestellungen => new List<Bestellung>();

		/// <summary>
		/// Completes each shipping task with null rather than the empty string used by the other
		/// task methods.
		/// </summary>
		public override void SetVersendet(List<ResultTask<BestellVersandInfo, VersandInfo, List<ItemError>>> infos)
		{
			foreach (var resultTask in infos)
				resultTask.OnSuccess(null);
		}

		/// <summary>
		/// Returns an empty list for any number of days.
		/// </summary>
		public override List<Storno> GetStorno(int days)
		{
			return new List<Storno>();
		}

		public override void SetStorno(List<ResultTask<Storno>> infos)
		{
			foreach (var resultTask in infos)
				resultTask.OnSuccess(string.Empty);
		}

		/// <summary>
		/// For code 15021 the article is deleted through DeleteArtikel, whose immediate success
		/// callback deletes the article's database record, recreates it and marks it modified, and
		/// the method returns false; any other code returns true without side effects.
		/// </summary>
		public override bool HandleError(Artikel artikel, long errorCode)
		{
			if (errorCode == 15021)
			{
				var artikelList = new List<ResultTask<Artikel>>
				{
					new ResultTask<Artikel>(artikel, success =>
					{
						// Delete, GetOrCreate and SetArtikelMod run in this order so the record is
						// recreated fresh and then flagged as changed.
						UArtikel.Delete(Unicorn, Shop, artikel);
						UArtikel.GetOrCreate(Unicorn, Shop, artikel);
						UArtikel.SetArtikelMod(Unicorn, Shop, artikel);
					}, error =>
					{
					})
				};
				DeleteArtikel(artikelList);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same handling as the article overload, but acts on the variant's parent article, so one
		/// variant error rebuilds the whole parent record.
		/// </summary>
		public override bool HandleError(VakoArtikel vako, long errorCode)
		{
			if (errorCode == 15021)
			{
				var artikelList = new List<ResultTask<Artikel>>
				{
					new ResultTask<Artikel>(vako.Parent, success =>
					{
						UArtikel.Delete(Unicorn, Shop, vako.Parent);
						UArtikel.GetOrCreate(Unicorn, Shop, vako.Parent);
						UArtikel.SetArtikelMod(Unicorn, Shop, vako.Parent);
					}, error =>
					{
					})
				};
				DeleteArtikel(artikelList);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Known codes map directly, several to a shared result: for example 1002, 1004 and 1049
		/// all give CategoryNotFound, and 1041, 1042, 1043, 1050 and 4010 all give
		/// ArtNoIsNotUnique.
		/// </summary>
		public override ItemError MapError(string method, string message, int code, object param1, object param2)
		{
			switch (code)
			{                
				case 1:
					return ItemError.Sonstiges.InternalSonstiges;
				case 2:
					return ItemError.Sonstiges.Unknown;
				case 4:
					return ItemError.Sonstiges.Authentifizierung.CredentialsInvalid;
				case 104:
					return ItemError.Artikel.Varianten.VariantDeletionNotAllowed;
				case 402:
					return ItemError.Artikel.Allgemeines.ArticleNotFound;
				case 1001:
					return ItemError.Kategorien.ParentCatgoryNotFound;
				case 1002:
					return ItemError.Kategorien.CategoryNotFound;
				case 1003:
					return ItemError.Artikel.Allgemeines.PortalCategoryNotFound;
				case 1004:
					return ItemError.Kategorien.CategoryNotFound;
				case 1005:
					return ItemError.Artikel.Allgemeines.ArticleNotFound;
				case 1006:
				case 1007:
					return ItemError.Artikel.Allgemeines.ParamterNotValid;
				case 1008:
					return ItemError.Artikel.Beschreibungen.DescriptionNotFound;
				case 1009:
					return ItemError.Artikel.Allgemeines.PortalCategoryNotFound;
				case 1010:
					return ItemError.Artikel.Preise.PriceMustBeGreater0;
				case 1011:
					return ItemError.Artikel.Allgemeines.AvailbilityMustBeGreater0;
				case 1012:
					return ItemError.Artikel.Preise.TaxError;
				case 1013:
					return ItemError.Artikel.Allgemeines.LieferzeitInvalid;
				case 1014:
					return ItemError.Artikel.Preise.InvalidBasepriceUnit;
				case 1015:
					return ItemError.Artikel.Preise.PriceMustBeGreater0;
				case 1016:
					return ItemError.Artikel.Allgemeines.AvailbilityMustBeGreater0;
				case 1017:
					return ItemError.Artikel.Allgemeines.LieferzeitInvalid;
				case 1018:
					return ItemError.Artikel.Preise.InvalidBasepriceVolume;
				case 1024:
				case 1025:
					return ItemError.Sonstiges.Format.InvalidFormatDateTime;
				case 1029:
					return ItemError.Artikel.Allgemeines.EanNotValid;
				case 1032:
					return ItemError.Artikel.Allgemeines.ArticleNotFound;
				case 1033:
					return ItemError.Artikel.Allgemeines.ArticleIsLocked;
				case 1035:
					return ItemError.Artikel.Allgemeines.PortalCategoryInvalid;
				case 1036:
					return ItemError.Sonstiges.InternalSonstiges;
				case 1037:
				case 1038:
					return ItemError.Kategorien.CategoryAlreadyExists;
				case 1039:
					return ItemError.Sonstiges.InternalSonstiges;
				case 1040:
					return ItemError.Artikel.Beschreibungen.DescriptionNotFound;
				case 1041:
				case 1042:
				case 1043:
					return ItemError.Artikel.Allgemeines.ArtNoIsNotUnique;
				case 1044:
					return ItemError.Artikel.Allgemeines.ArticleProductDataInvalid;
				case 1045:
					return ItemError.Sonstiges.Kommunikation.DailyApiLimitReached;
				case 1048:
					return ItemError.Sonstiges.InternalSonstiges;
				case 1049:
					return ItemError.Kategorien.CategoryNotFound;
				case 1050:
					return ItemError.Artikel.Allgemeines.ArtNoIsNotUnique;
				case 1051:
					return ItemError.Artikel.Allgemeines.ParamterNotValid;
				case 1053:
					return ItemError.Artikel.Preise.BasepriceUnitIsMissing;
				case 1055:
					return ItemError.Artikel.Allgemeines.ShopIdIsMissing;
				case 1058:
					return ItemError.Artikel.Bilder.GotNoPictureUrlOrBytes;
				case 3001:
					return ItemError.Kategorien.CategoryMustBeEmpty;
				case 4010:
					return ItemError.Artikel.Allgemeines.ArtNoIsNotUnique;
				case 4022:
					return ItemError.Artikel.Allgemeines.ArticleIsLocked;
				case 4027:
					return ItemError.Artikel.Allgemeines.EanNotUnique;
				case 5002:
					return ItemError.Artikel.Varianten.VariantNotFound;
				case 5009:
					return ItemError.Artikel.Varianten.VariantNotFound;
				case 5017:
					return ItemError.Artikel.Varianten.VariantValueAlreadyInserted;
				case 6001:
					return ItemError.Bestellungen.OrderNotFound;
				case 6003:
					return ItemError.Bestellungen.OrderStateAlreadySet;
				case 6008:
					return ItemError.Bestellungen.ProductNotfound;
				case 6012:
					return ItemError.Bestellungen.ProductAlreadySent;
				case 6017:
					return ItemError.Bestellungen.OrderNotFound;
				case 6018:
					return ItemError.Bestellungen.ProductNotfound;
				case 6029:
					return ItemError.Bestellungen.OrderSentIsToEarly;
				case 6030:
					return ItemError.Bestellungen.TrackingIsMissing;
				case 6031:
					return ItemError.Bestellungen.TrackingInvalid;
				case 6032:
					return ItemError.Bestellungen.SentNotPossibleBecauseOrderCancelled;
				case 6036:
					return ItemError.Bestellungen.OrderIdIsMissing;
				case 8001:
					return ItemError.Artikel.Allgemeines.ShopIdNotFound;
				case 8008:
					return ItemError.Artikel.Preise.PriceMustBeGreater0;
				case 9008:
					return ItemError.Artikel.Beschreibungen.DescriptionNotFound;
			}		
			// Reached only for codes without a case; a message containing this text maps to
			// ArticleNotFound, so code 7000 with that message returns ArticleNotFound instead of
			// the base mapping.
			if(message.HasContent() && message.Contains("Es konnte kein passendes Produkt zu diesem Angebot gefunden werden."))
				return ItemError.Artikel.Allgemeines.ArticleNotFound;

			// Every remaining code and message is left to the base class mapping.
			return base.MapError(method, message, code, param1, param2);
		}

		/// <summary>
		/// Returns a new empty list of shipping classes on each access.
		/// </summary>
		public override List<string> VersandKlassen => new List<string>
		{ };

		/// <summary>
		/// Returns false for any settings passed in.
		/// </summary>
		public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
		{
			return false;
		}

		/// <summary>
		/// Returns false for any combination of arguments.
		/// </summary>
		public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
		{
			return false;
		}

		/// <summary>
		/// Lists Bilder as the base product field this connector asserts on.
		/// </summary>
		public override List<ArtikelBaseFields> AssertBase()
		{
			return new List<ArtikelBaseFields>
			{
				ArtikelBaseFields.Bilder
			};
		}

		/// <summary>
		/// Lists Beschreibung as the article field this connector asserts on.
		/// </summary>
		public override List<ArtikelFields> AssertArtikel()
		{
			return new List<ArtikelFields>
			{
				ArtikelFields.Beschreibung,
			};
		}

		/// <summary>
		/// Returns an empty list, so no category fields are asserted.
		/// </summary>
		public override List<KategorieFields> AssertKategorien()
		{
			return new List<KategorieFields>();
		}
	}
}
