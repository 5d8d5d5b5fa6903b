/*
 * Synchronizes an article's cross-selling links, attributes and images with the marketplace, and
 * records each outcome in the Unicorn store through UArtikel. Each method reports progress with
 * SetJob, throttles CPU per item and hands success and error callbacks to the marketplace call.
 * Current items are pushed first; then stored items that FilterDeleted reports are removed.
 * ErrorMeansBildIsMissing sorts image errors. SetArtikelBild either runs the delete pass for
 * images or sets one image.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Utils;

namespace Draderel.Scheduler.Tasks
{
	// ######################################################################################
	public partial class TaskSyncArtikel : TaskArtikel
	{
		/// <summary>
		/// Pushes new cross-selling links for a non-null article, then removes links that are no
		/// longer listed in ArtikelQuerverkaufe.
		/// </summary>
		private void CheckCrossselling(Artikel artikel)
		{
			if (artikel == null)
				throw new ArgumentNullException("artikel");

			string task = string.Format("{0}({1})", "CheckCrossselling", artikel);
			Log.Verbose(task);
			SetJob(task);

			// When the marketplace detects changes itself, an empty hash is stored. Otherwise the
			// article hash is computed once, before the loop, so every success in this call
			// records the same value.
			string hashNew = marketplace.Supports(Features.Changedetection) ? string.Empty : HashUtils.CalculateUnicornHash(artikel);

			foreach (var crossArtikel in artikel.ArtikelQuerverkaufe)
			{
				SetJob(string.Format("Check CrossSelling for artikel {0} (Cross: {1})", artikel, crossArtikel));
				ProcessUtilsSettings.CheckAndThrottleCPU();

				// The callback runs for links that FilterNew selects. A link whose target article
				// is not uploaded yet is skipped and gets neither a success nor an error record.
				UArtikel.FilterNew(Unicorn, Shop, artikel, crossArtikel,
					add =>
				{
					if (add.IsUploaded)
					{
						marketplace.AdddCrossselling(artikel, add,
							(ignore) =>
							{
								UArtikel.Success(Unicorn, Shop, artikel, crossArtikel, hashNew, true);
								string msg = string.Format("Successfully addet CrossSelling for artikel {0} (Cross: {1})", artikel, crossArtikel);
								SetJob(msg);
								Log.Verbose(msg);
							},
							errors =>
							{ //Fehler beim Anlieferen, Error Liste anlegen und markieren

								//could not be Delivered or Stored on Marketplace
								UArtikel.Error(Unicorn, Shop, artikel, crossArtikel, errors, false);
								string msg = string.Format("Error on adding CrossSelling for artikel {0} (Cross: {1}): {2}", artikel, crossArtikel, errors.AsString());
								SetJob(msg);
								Log.Warning(msg, Shop);
							});
					}
				});

			}

			// The current list is passed so that FilterDeleted can pick out stored links missing
			// from it. A failed delete is only logged, so its stored record stays in place.
			UArtikel.FilterDeleted(Unicorn, Shop, artikel, artikel.ArtikelQuerverkaufe,
				delete =>
			{

				marketplace.DeleteeCrossselling(artikel, delete,
					shopId =>
					{
						UArtikel.Delete(Unicorn, Shop, artikel, delete);
						SetJob(string.Format("Successfully deleted crossselling from {0} to {1}: ", artikel, delete));
					},
					error =>
					{
						string msg = string.Format("Could not delete crossselling from {0} to {1}: {2}", artikel, delete, error.AsString());
						Log.Warning(msg, Shop);
						SetJob(msg);
					});
			});
		}

		/// <summary>
		/// Same add-then-delete flow as CheckCrossselling, but selection uses Filter and there is
		/// no upload check on the attribute.
		/// </summary>
		private void CheckAttribute(Artikel artikel)
		{
			if (artikel == null)
				throw new ArgumentNullException("artikel");

			string task = string.Format("CheckAttribute({0})", artikel);
			Log.Verbose(task);
			SetJob(task);

			string hashNew = marketplace.Supports(Features.Changedetection) ? string.Empty : HashUtils.CalculateUnicornHash(artikel);

			foreach (var artikelAttribut in artikel.ArtikelAttribute)
			{
				SetJob(string.Format("Check Attribut for artikel {0} (Attribut: {1})", artikel, artikelAttribut));
				ProcessUtilsSettings.CheckAndThrottleCPU();

				UArtikel.Filter(Unicorn, Shop, artikel, artikelAttribut,
					add =>
				{
						marketplace.AdddArtikelAttribut(artikel,
						add,
						shopId =>
						{
							// Keeps the attribute's existing ShopId when the marketplace returns
							// none.
							if (shopId != null)
								add.ShopId = shopId;
							UArtikel.Success(Unicorn, Shop, artikel, add, hashNew, true);
							SetJob(string.Format("Successfully addet Attribut for artikel {0} (Attribut: {1})", artikel, add));
						},
						errors =>
						{
							//could not be Delivered or Stored on Marketplace
							UArtikel.Error(Unicorn, Shop, artikel, artikelAttribut, errors, false);
							string msg = string.Format("Error on adding Attribut for artikel {0} (Attribut: {1}): {2}", artikel, artikelAttribut, errors.AsString());
							SetJob(msg);
							Log.Warning(msg, Shop);
						});
				});

			}

			// Merkmale are added to the current set, so stored attributes that match either list
			// are not treated as deleted.
			List<ArtikelAttribut> deleteAttributeFromArtikel = new List<ArtikelAttribut>();
			deleteAttributeFromArtikel.AddRange(artikel.ArtikelAttribute);
			deleteAttributeFromArtikel.AddRange(artikel.ArtikelMerkmale);//when artikelmerkmal are udes, the artikelAttribut is purely virtual
			UArtikel.FilterDeleted(Unicorn, Shop, artikel, deleteAttributeFromArtikel,
				delete =>
			{
				marketplace.DeleteeArtikelAttribut(artikel, delete,
					ignore =>
					{
						UArtikel.Delete(Unicorn, Shop, artikel, delete);
						SetJob(string.Format("Successfully deleted Attribut for artikel {0} (Attribut: {1})", artikel, delete));
					},
					error =>
					{
						string msg = string.Format("Could not delete attribut from {0} to {1}: {2}", artikel, delete, error.AsString());
						Log.Warning(msg, Shop);
						SetJob(msg);
					});
			});

		}

		/// <summary>
		/// Returns true if any error code is in the list below. For example, one PictureNotFound
		/// among other errors gives true, and an empty error list gives false.
		/// </summary>
		static bool ErrorMeansBildIsMissing(IEnumerable<ItemError> errors)
		{
			var ignore = new[] {
				ItemError.Sonstiges.Kommunikation.ParameterHasInvalidValue.Code,
				ItemError.Artikel.Bilder.PictureCouldntBeStored.Code,
				ItemError.Artikel.Bilder.PictureCouldntBeLoadetFromUrl.Code,
				ItemError.Artikel.Bilder.PictureNotFound.Code,
				ItemError.Artikel.Allgemeines.ArticleNotFound.Code,
				ItemError.Artikel.Allgemeines.ShopIdIsInvalid.Code,
				ItemError.Artikel.Allgemeines.ShopIdIsMissing.Code,
				ItemError.Artikel.Allgemeines.ShopIdNotFound.Code
				};

			return errors.Select(x => x.Code).Intersect(ignore).Any();
		}

		private bool SetArtikelBild(Artikel artikel, ArtikelBild change, int count)
		{

			// Above 50 nested calls this only logs a stack trace, and processing continues.
			if (count > 50)
			{
				Log.Error("Recursive loop detected:");
				Log.Error(new StackTrace().ToString());
			}

			if (marketplace.Supports(Features.DeleteArtikelBild))
			{
				// Counts images whose deletion was confirmed, or whose error meant the image is
				// already missing.
				int deleteSuccessed = 0;
				foreach (ArtikelBild bild in artikel.ArtikelBilder)
				{
					SetJob(string.Format("Delete Artikel Bild for artikel {0}: {1}", artikel, bild));
					ProcessUtilsSettings.CheckAndThrottleCPU();
					try
					{
						// An image is deleted when it is marked Delete, or when its status is
						// Unknown and its action is Del or ignore.
						if (bild.Status == StatusValue.Delete ||
							(bild.Status == StatusValue.Unknown &&
							(bild.Action == ActionValue.Del || bild.Action == ActionValue.ignore)))
						{
							LoadArtikelBilder(artikel);
							marketplace.DeleteeArtikelBild(artikel, bild,
							ignore =>
							{
								UArtikel.Delete(Unicorn, Shop, artikel, bild);
								SetJob(string.Format("Successfully deleted Artikel Bild for artikel {0}: {1}", artikel, bild));
								deleteSuccessed++;
							},
							errors =>
							{
								// The marketplace reports the image or article as missing, so the
								// local record is removed as if the delete had worked.
								if (ErrorMeansBildIsMissing(errors))
								{
									//nicht das die Datenbank Out of Date ist und es garnicht gibt!
									UArtikel.Delete(Unicorn, Shop, artikel, bild);
									SetJob(string.Format("Successfully deleted Artikel Bild for artikel {0}: {1}", artikel, bild));
									deleteSuccessed++;
								}
								else
								{
									CouldNotDelete(artikel, bild, errors);
								}
							});
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex.Message, Shop);
					}
				}
				// Example: three images, all marked for deletion and all confirmed, gives 3 == 3,
				// so CheckArtikelBilder runs again with count + 1. If any image is not marked for
				// deletion, it is not counted and the re-check does not happen.
				if (deleteSuccessed == artikel.ArtikelBilder.Count)
				{
					CheckArtikelBilder(artikel, count + 1);
				}
				// Returns true whenever the marketplace supports image deletion, no matter how
				// many deletes succeeded.
				return true;
			}

			// Without delete support, only the given change is sent to the marketplace.
			try
			{
				LoadArtikelBilder(artikel);
				marketplace.SettArtikelBild(artikel, change,
					shopId =>
					{
						string hashNew = string.Empty;
						if (!marketplace.Supports(Features.Changedetection))
						{
							hashNew = HashUtils.CalculateUnicornHash(artikel);
						}
						if (shopId != null)
							change.ShopId = shopId;
						SetJob(string.Format("Successfully set Artikel Bild for artikel {0}: {1}", artikel, change));
						UArtikel.Success(Unicorn, Shop, artikel, change, hashNew, true);
					},
					errors =>
					{
						// This flag goes into the error record, so errors that mean the image is
						// missing are stored as file issues.
						var fileIssue = ErrorMeansBildIsMissing(errors);

						UArtikel.Error(Unicorn, Shop, artikel, change, errors, fileIssue);
						SetJob(string.Format("Error on setting Artikel Bild for artikel {0}: {1}: {2}", artikel, change, errors.AsString()));
					});
			}
			catch (Exception ex)
			{
				Log.Warning("Could not set ArtikelBild {0} to Artikel {1}", Shop, change, artikel);
				Log.Warning(ex.Message, Shop);
			}
			// Returns false on the set path, both on success and on failure.
			return false;
		}
	}
	// ######################################################################################
}
