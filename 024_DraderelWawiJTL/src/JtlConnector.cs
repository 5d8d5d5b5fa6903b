/*
 * Reads articles, variants, categories, images and delivery-time names from a JTL Wawi database
 * for one shop and turns them into the sync's article objects. Create and the static checks read
 * the database version and hand older databases to JtlConnector2. The article methods take their
 * work list from the unicorn database, look each entry up in the Wawi through TArtikel, update the
 * stored object from it, and pass it to onArtikel, onInactiveArtikel or onError. Errors from a
 * single article are logged or recorded so the loop can go on. ThreadInterruptedException is
 * rethrown each time, so an interrupt stops the whole run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using TSpracheUsed = Draderel.Wawi.JTL.NewTable.TSpracheUsed;

namespace Draderel.Wawi.JTL
{
	public partial class JtlConnector
	{
		public const int PlatformDraderel = 140;

		public const string NichtFreigegeben = "Bestellung noch nicht freigegeben";

		public const string ShopIdAttribut = "ShopId";

		public const string MarktplatzAttribut = "Marktplatz";

		public const string LieferadresseOriginalAttribut = "Original Lieferadresse";

		public const string LieferadresseChangesAttribut = "Korrekturen der Lieferadresse";

		public const string MailReOriginalAttribut = "Original Rechnungsadressenmail";

		public const string MailLiOriginalAttribut = "Original Lieferadressenmail";

		public const string OriginalWaehrungAttribut = "Original Waehrung";

		public const string OriginalGesamtkostenAttribut = "Original Gesamtkosten";

		public const string BestellungImportdatumAttribut = "Bestellung Importdatum";

		private const string CsClass = "JtlConnector";

		/// <summary>
		/// Set once in the constructor; the instance methods use it to scope unicorn queries, error
		/// records and log entries to this shop.
		/// </summary>
		public virtual UShop Shop { get; }

		public virtual string Name => "JTL Wawi";

		/// <summary>
		/// Protected, so callers outside the class hierarchy go through Create, which picks the
		/// variant that fits the database version.
		/// </summary>
		protected JtlConnector(UShop shop)
		{
			Shop = shop;
		}

		/// <summary>
		/// A null wawi skips the version check and always gives the current connector; with a
		/// connection, a version below MinVersion gets JtlConnector2.
		/// </summary>
		public static JtlConnector Create(DatabaseConnector wawi, UShop shop)
		{
			if (wawi != null && TVersion.GetVersion(wawi, shop) < MinVersion)
			{
				return new JtlConnector2(shop);
			}
			return new JtlConnector(shop);
		}

		/// <summary>
		/// Any exception from the lookup is logged and returned as false, so a failed query looks
		/// the same to the caller as a missing category.
		/// </summary>
		public static bool CategoryExists(DatabaseConnector wawi, UShop shop, UKategorie kategorie)
		{
			if (TVersion.GetVersion(wawi, shop) < MinVersion)
			{
				return JtlConnector2.CategoryExists(wawi, kategorie);
			}
			bool result = false;
			try
			{
				result = TKategorie.Exists(wawi, kategorie.WawiKatId, false);
			}
			catch (Exception e)
			{
				Log.ReleaseVerbose(e);
			}
			return result;
		}

		/// <summary>
		/// Checks in order: the image row points at this article; a variant's image points at its
		/// parent; the image is tied to a property value that the variant, or any variant of the
		/// article, carries. Example: an image whose row maps to article 42 matches an article with
		/// WawiId 42 at once.
		/// </summary>
		public static bool HasImage(DatabaseConnector wawi, UShop shop, Artikel artikel, ArtikelBild artikelBild)
		{
			if (TVersion.GetVersion(wawi, shop) < MinVersion)
			{
				return JtlConnector2.HasImage(wawi, shop, artikel, artikelBild);
			}
			// With no value here, the two direct article checks are skipped and only the
			// property-value route can match.
			long? artikelIdById = TArtikelbildPlattform.GetArtikelIdById(wawi, artikelBild.WawiId);
			if (artikelIdById.HasValue && artikel.WawiId == artikelIdById)
			{
				return true;
			}
			if (artikel is VakoArtikel && artikelIdById.HasValue && artikel.Parent != null && artikel.Parent.WawiId == artikelIdById)
			{
				return true;
			}
			long? eigenschaftWertWawiId = TEigenschaftWertPict.GetEigenschaftWertById(wawi, artikelBild.WawiId);
			if (eigenschaftWertWawiId.HasValue)
			{
				if (artikel is VakoArtikel && ((VakoArtikel)artikel).Eigenschaften.Any((WertEigenschaft x) => x.Wert != null && x.Wert.WawiId == eigenschaftWertWawiId.Value))
				{
					return true;
				}
				if (artikel.VakoArtikel.SelectMany((VakoArtikel x) => x.Eigenschaften).Any((WertEigenschaft x) => x.Wert != null && x.Wert.WawiId == eigenschaftWertWawiId.Value))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Takes the count from TArtikel.GetArtikelCountOhneVater, so it matches that method's
		/// filter, not the whole article table.
		/// </summary>
		public virtual long GetArtikelCount(DatabaseConnector wawi)
		{
			return TArtikel.GetArtikelCountOhneVater(wawi);
		}

		/// <summary>
		/// Converts each row of table D; null results and rows whose Convert throws
		/// ArgumentException are dropped silently, so the list can be shorter than the table. Any
		/// other exception ends the call.
		/// </summary>
		public virtual List<I> GetN<D, I>(DatabaseConnector wawi) where D : WawiTable, ITransformable<I>, new()
		{
			List<I> list = new List<I>();
			foreach (D item in wawi.Select<D>().Execute())
			{
				try
				{
					I val = item.Convert();
					if (val != null)
					{
						list.Add(val);
					}
				}
				catch (ArgumentException)
				{
				}
			}
			return list;
		}

		/// <summary>
		/// Same steps as GetN: rows that convert to null or throw ArgumentException are left out.
		/// </summary>
		public virtual List<I> Get<D, I>(DatabaseConnector wawi) where D : WawiTable, ITransformable<I>, new()
		{
			List<I> list = new List<I>();
			foreach (D item in wawi.Select<D>().Execute())
			{
				try
				{
					I val = item.Convert();
					if (val != null)
					{
						list.Add(val);
					}
				}
				catch (ArgumentException)
				{
				}
			}
			return list;
		}

		/// <summary>
		/// Opens its own Wawi connection from the shop's JtlAccess setting and disposes it on
		/// return. A language WawiId of zero or below falls back to the Wawi's standard language,
		/// and to 1 if none is found. Example: WawiId 0 with no standard gives 1.
		/// </summary>
		public virtual List<string> GetLieferzeit(DatabaseConnector unicorn)
		{
			ShopSettings shopSettings = ShopSettings.Load(unicorn, Shop);
			using (DatabaseConnector wawi = new DatabaseConnector(shopSettings.JtlAccess))
			{
				long iLangID = ((shopSettings.Language.WawiId <= 0) ? (TSpracheUsed.GetIdStandard(wawi) ?? 1) : shopSettings.Language.WawiId);
				return TLieferStatus.GetNamenBySprache(wawi, iLangID);
			}
		}

		/// <summary>
		/// Reads straight from the Wawi rather than from a unicorn work list. NotSupportedException
		/// and ArgumentException, including any thrown by onArtikel, are logged and passed to
		/// onError, and the loop goes on. Other exceptions end the call.
		/// </summary>
		public virtual void GetAllActiveArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, Action<Artikel> onArtikel, Action<Exception> onError, int maxPictures, Land steuerRelevantesLand)
		{
			foreach (TArtikel item in TArtikel.GetAllActiveOhneVater(wawi))
			{
				try
				{
					Artikel artikel = item.CreateArtikel(wawi, unicorn, Shop, supportedLanguages, supportedFeatures, maxPictures, steuerRelevantesLand);
					onArtikel(artikel);
				}
				catch (NotSupportedException ex)
				{
					Log.Warning("Artikel (" + item.ArtNr + ") not supported: " + ex.Message);
					onError(ex);
				}
				catch (ArgumentException ex)
				{
					Log.Warning("Artikel (" + item.ArtNr + ") not valid: " + ex.Message);
					onError(ex);
				}
			}
		}

		public virtual void GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, bool filterUnreleased, ModuloSplit split, ActionValue objectAction, Artikel customArtikel, Action<Artikel> onArtikel, Action<Artikel> onInactiveArtikel, Action<Exception> onError, int maxPictures, Land steuerRelevantesLand)
		{
			Log.Method();
			// A customArtikel limits the run to that one stored article; otherwise split and
			// objectAction choose the batch.
			List<Artikel> list = ((customArtikel == null) ? UArtikel.GetAll(unicorn, Shop.Id, false, split, objectAction) : UArtikel.GetSpecific(unicorn, Shop.Id, false, customArtikel));
			if (list == null)
			{
				Log.Verbose("artikelList was null!");
				return;
			}
			foreach (Artikel item in list)
			{
				// Add entries go to onArtikel as stored, with no Wawi lookup or update.
				if (objectAction == ActionValue.Add)
				{
					try
					{
						onArtikel(item);
					}
					catch (ThreadInterruptedException)
					{
						throw;
					}
					catch (Exception e)
					{
						Log.Warning(e, Shop);
						onError(e);
					}
					continue;
				}
				// True for every action but Mod, Lazy and Replicate. Those three load the row
				// whatever its state and test tArtikel.Aktiv after the update instead.
				bool filterNichtAktiv = objectAction != ActionValue.Mod && objectAction != ActionValue.Lazy && objectAction != ActionValue.Replicate;
				Log.Verbose("Getting tArtikel");
				TArtikel tArtikel = TArtikel.GetById(wawi, item.WawiId, filterNichtAktiv);
				// A missing row is reported as inactive. Callback errors are logged and passed to
				// onError, so one bad item does not stop the batch.
				if (tArtikel == null)
				{
					Log.Verbose("tArtikel was null!");
					try
					{
						onInactiveArtikel(item);
					}
					catch (ThreadInterruptedException)
					{
						throw;
					}
					catch (Exception e)
					{
						Log.Warning(e, Shop);
						onError(e);
					}
					continue;
				}
				try
				{
					Log.Verbose("updating artikel ...");
					tArtikel.UpdateArtikel(wawi, unicorn, Shop, supportedLanguages, item, supportedFeatures, maxPictures, steuerRelevantesLand);
					// A failed shop lookup is only logged; the article is still sent, with its
					// Shops value left as it was.
					try
					{
						item.Shops = TArtikelShop.GetShopsByArtikel(wawi, item);
					}
					catch (Exception e)
					{
						Log.ReleaseVerbose(e);
					}
					Log.Verbose("... updating artikel finished!");
					// This onInactiveArtikel call has no inner catch, so a NotSupportedException
					// or ArgumentException from it lands in the handlers below, and any other
					// exception leaves the method.
					if ((objectAction == ActionValue.Mod || objectAction == ActionValue.Lazy || objectAction == ActionValue.Replicate) && !tArtikel.Aktiv)
					{
						Log.Verbose("artikel is inactive");
						onInactiveArtikel(item);
						continue;
					}
					try
					{
						Log.Verbose("artikel is active");
						onArtikel(item);
					}
					catch (ThreadInterruptedException)
					{
						throw;
					}
					catch (Exception e)
					{
						Log.Warning(e, Shop);
						onError(e);
					}
				}
				catch (NotSupportedException ex)
				{
					Log.Warning("Artikel (" + tArtikel.ArtNr + ") not supported: " + ex.Message);
					// The error is stored against the Wawi article ID in a bare Artikel holding
					// only WawiId; the loop then goes on with the next item.
					UArtikel.Error(unicorn, Shop, new Artikel
					{
						WawiId = tArtikel.Id
					}, ErrorValue.NotSupported, ex.Message, new List<long> { -1 });
				}
				catch (ArgumentException ex)
				{
					Log.Warning("Artikel (" + tArtikel.ArtNr + ") not valid: " + ex.Message);
					UArtikel.Error(unicorn, Shop, new Artikel
					{
						WawiId = tArtikel.Id
					}, ErrorValue.Invalid, ex.Message, new List<long> { -1 });
				}
			}
		}

		/// <summary>
		/// Does nothing when vako or its parent is null. Fixed inputs are used: German only, no
		/// features, 10 pictures, country DE. Exceptions are only logged, so vako may come back
		/// partly filled.
		/// </summary>
		public static void FillEigenschaften(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, VakoArtikel vako)
		{
			if (vako?.Parent == null)
			{
				return;
			}
			try
			{
				TArtikel tArtikel = TArtikel.GetById(wawi, vako.Parent.WawiId, false);
				if (tArtikel != null)
				{
					tArtikel.UpdateArtikel(wawi, unicorn, shop, new List<Sprache> { Sprache.Deutsch }, vako.Parent, new HashSet<Features>(), 10, Land.DE);
					tArtikel.UpdateChild(wawi, unicorn, shop, new List<Sprache> { Sprache.Deutsch }, new Dictionary<long, Artikel>(), vako.Parent, vako, new HashSet<Features>(), shopSettings, 10, Land.DE);
				}
			}
			catch (Exception e)
			{
				Log.Warning(e, shop);
			}
		}

		/// <summary>
		/// Works like GetArtikel for variants, except that the Wawi lookup uses the parent's
		/// WawiId. ShopSettings is loaded once before the loop because every UpdateChild call needs
		/// it.
		/// </summary>
		public virtual void GetVakoArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, bool filterUnreleased, ModuloSplit split, ActionValue objectAction, Artikel customArtikel, Action<VakoArtikel> onArtikel, Action<VakoArtikel> onInactiveArtikel, Action<Exception> onError, int maxPictures, Land steuerRelevantesLand, bool checkAddActionNeedet)
		{
			Log.Verbose("GetVakoArtikel()");
			List<VakoArtikel> list = ((customArtikel != null) ? UVariant.GetSpecific(unicorn, Shop, customArtikel) : UVariant.GetAll(unicorn, Shop, split, objectAction));
			if (list == null)
			{
				return;
			}
			ShopSettings shopSettings = ShopSettings.Load(unicorn, Shop);
			foreach (VakoArtikel item in list)
			{
				if (objectAction == ActionValue.Add)
				{
					try
					{
						onArtikel(item);
					}
					catch (ThreadInterruptedException)
					{
						throw;
					}
					catch (Exception e)
					{
						Log.Warning(e, Shop);
						onError(e);
					}
					continue;
				}
				// This skips only this variant once LazyAdd is no longer needed for it.
				if (checkAddActionNeedet && UVariant.ActionNotNeededAnymore(unicorn, Shop, item, ActionValue.LazyAdd))
				{
					Log.ReleaseVerbose("HandleVako()syncType == LazyAdd not needet anymore");
					Log.Verbose("~HandleArtikel({0})", item);
					continue;
				}
				bool filterNichtAktiv = objectAction != ActionValue.Mod && objectAction != ActionValue.Lazy && objectAction != ActionValue.Replicate;
				Log.Verbose("Getting tArtikel from vako.Parent");
				TArtikel tArtikel = TArtikel.GetById(wawi, item.Parent.WawiId, filterNichtAktiv);
				if (tArtikel == null)
				{
					try
					{
						onInactiveArtikel(item);
					}
					catch (ThreadInterruptedException)
					{
						throw;
					}
					catch (Exception e)
					{
						Log.Warning(e, Shop);
						onError(e);
					}
					continue;
				}
				try
				{
					// The parent is updated first, so UpdateChild can build the variant from
					// current parent data.
					tArtikel.UpdateArtikel(wawi, unicorn, Shop, supportedLanguages, item.Parent, supportedFeatures, maxPictures, steuerRelevantesLand);
					tArtikel.UpdateChild(wawi, unicorn, Shop, supportedLanguages, new Dictionary<long, Artikel>(), item.Parent, item, supportedFeatures, shopSettings, maxPictures, steuerRelevantesLand);
					// For configurator articles, a variant of the freshly updated parent with the
					// same VakoHash is sent instead of the stored item. Only when no such variant
					// exists does the stored item go on to the normal send below.
					if (item.IsKonfiguratorartikel || item.Parent.IsKonfiguratorartikel)
					{
						item.IsKonfiguratorartikel = true;
						bool konfiguratorVakoSent = false;
						foreach (VakoArtikel vakoArtikel in item.Parent.VakoArtikel)
						{
							// Only the parent's variant with the same VakoHash is sent, in place
							// of the stored one, and processing then moves on to the next list
							// item.
							if (!item.VakoHash.Equals(vakoArtikel.VakoHash))
							{
								continue;
							}
							foreach (WertEigenschaft eigenschaft in vakoArtikel.Eigenschaften)
							{
								if (eigenschaft.Wert != null)
								{
									eigenschaft.Wert.Aktiv = true;
								}
							}
							// Variants with no article number take the parent's ArtNr, since
							// tArtikel is the parent's row.
							if (vakoArtikel.ArtikelNummer.IsNullOrEmpty())
							{
								vakoArtikel.ArtikelNummer = tArtikel.ArtNr;
							}
							if ((objectAction == ActionValue.Mod || objectAction == ActionValue.Lazy || objectAction == ActionValue.Replicate) && !tArtikel.Aktiv)
							{
								onInactiveArtikel(vakoArtikel);
							}
							else
							{
								try
								{
									onArtikel(vakoArtikel);
								}
								catch (ThreadInterruptedException)
								{
									throw;
								}
								catch (Exception e)
								{
									Log.Warning(e, Shop);
									onError(e);
								}
							}
							konfiguratorVakoSent = true;
							break;
						}
						if (konfiguratorVakoSent)
						{
							continue;
						}
						// A zero variant price is replaced by a positive parent price. Example:
						// item 0 with parent 19.90 sends 19.90; a parent price of 0 leaves the
						// item at 0.
						if (item.Preis == decimal.Zero && item.Parent.Preis > decimal.Zero)
						{
							item.Preis = item.Parent.Preis;
						}
						foreach (WertEigenschaft eigenschaft in item.Eigenschaften)
						{
							if (eigenschaft.Wert != null)
							{
								eigenschaft.Wert.Aktiv = true;
							}
						}
					}
					if (item.ArtikelNummer.IsNullOrEmpty())
					{
						item.ArtikelNummer = tArtikel.ArtNr;
					}
					if ((objectAction == ActionValue.Mod || objectAction == ActionValue.Lazy || objectAction == ActionValue.Replicate) && !tArtikel.Aktiv)
					{
						onInactiveArtikel(item);
					}
					else
					{
						try
						{
							onArtikel(item);
						}
						catch (ThreadInterruptedException)
						{
							throw;
						}
						catch (Exception e)
						{
							Log.Warning(e, Shop);
							onError(e);
						}
					}
				}
				catch (NotSupportedException ex)
				{
					Log.Warning("Artikel (" + tArtikel.ArtNr + ") not supported: " + ex.Message);
					UArtikel.Error(unicorn, Shop, new Artikel
					{
						WawiId = tArtikel.Id
					}, ErrorValue.NotSupported, ex.Message, new List<long> { -1 });
				}
				catch (ArgumentException ex)
				{
					Log.Warning("Artikel (" + tArtikel.ArtNr + ") not valid: " + ex.Message);
					UArtikel.Error(unicorn, Shop, new Artikel
					{
						WawiId = tArtikel.Id
					}, ErrorValue.Invalid, ex.Message, new List<long> { -1 });
				}
			}
		}

		public virtual List<Artikel> GetMinimumArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, long abArtikelWawiId, string query, Action<Artikel> onArtikel, int maxCount, Land steuerRelevantesLand, HashSet<Features> supportedFeatures, List<Sprache> supportedLanguages, bool calledFromGui = false)
		{
			// A null or empty language list becomes German, English, French and Spanish, so the
			// article still gets its names and texts.
			if (supportedLanguages == null || supportedLanguages.Count == 0)
			{
				supportedLanguages = new List<Sprache>
				{
					Sprache.Deutsch,
					Sprache.Englisch,
					Sprache.Franzoesisch,
					Sprache.Spanisch
				};
			}
			// Passes false and null ahead of the start ID, and TArtikel.CreateMinimumArtikel as
			// the factory, so the articles are built in their minimum form.
			return GetArtikel(wawi, unicorn, supportedLanguages, supportedFeatures, false, null, abArtikelWawiId, query, onArtikel, maxCount, steuerRelevantesLand, calledFromGui, TArtikel.CreateMinimumArtikel);
		}
	}
}
