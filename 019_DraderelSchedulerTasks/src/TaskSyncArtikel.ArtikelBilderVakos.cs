/*
 * Synchronises an article's pictures with the connected marketplace and decides which of its
 * variant-combination children are resubmitted. CheckArtikelBilder first builds the picture list,
 * merging child and property-value pictures into the parent when the marketplace has no
 * per-article images. It then numbers the list and runs each picture through UArtikel.Filter,
 * which hands it to an add callback or a change callback. Afterwards it deletes pictures the
 * Unicorn store reports against the current list, and adds or removes a placeholder picture
 * depending on whether any real picture exists. CheckVakos checks each child with UVariant,
 * collects the changed ones and only then passes them to HandleVako. Both methods report progress
 * through SetJob and log most callback failures as warnings instead of propagating them.
 */
using System;
using System.Linq;
using System.Web;
using System.ServiceProcess;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Marketplace;
using Draderel.Marketplace.DeepL;
using Draderel.Utils;
using Draderel.Common.Enums;
using Draderel.Common.Settings;
using ActionValue = Draderel.Common.Interface.ActionValue;
using StatusValue = Draderel.Common.Interface.StatusValue;

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskSyncArtikel : TaskArtikel
    {
        /// <summary>
        /// The count argument is only forwarded to SetArtikelBild. A null article throws before any
        /// job label is set.
        /// </summary>
        private void CheckArtikelBilder(Artikel artikel, int count)
        {
            if (artikel == null) throw new ArgumentNullException("artikel");
            string jobLabel = String.Format("{0}({1})", nameof(CheckArtikelBilder), artikel);
            Log.Verbose(jobLabel);
            SetJob(jobLabel);
            // Without picture support the method returns right after setting the job label, so no
            // filtering, deletion or placeholder handling runs.
            if (!marketplace.Supports(Features.PICTURES)) return;

            // When the marketplace has no per-article images, the parent list is rebuilt from the
            // parent's own pictures plus each child's property-value pictures and child pictures;
            // the HashSet drops entries that ArtikelBild's equality treats as the same.
            if (!marketplace.Supports(Features.ARTIKEL_IMAGES))
            {
                HashSet<ArtikelBild> bilder = new HashSet<ArtikelBild>();
                // The setting picks the merge order: VaterKind adds the parent pictures first,
                // KindVater adds the child pictures first and the parent's after them.
                switch (ShopSettings.VarkombiBildReihenfolge)
                {
                    case ShopSettings.VarkombiBildReihenfolgeEnum.VaterKind:
                        foreach (ArtikelBild artikelBild in artikel.ArtikelBilder)
                        {
                            bilder.Add(artikelBild);
                        }

                        // Bilder I:
                        // inherit vako images that have no wert image
                        // do this here because unicorn does sync the extra child articles
                        foreach (VakoArtikel vako in artikel.VakoArtikel)
                        {
                            // Properties whose value is null, or whose value has no picture list,
                            // are skipped before the inner loop.
                            foreach (WertEigenschaft eigenschaft in vako.Eigenschaften.Where(x => x.Wert?.ArtikelBilder != null))
                            {
                                // A value picture is kept here if it has any of a non-zero WawiId,
                                // a URL or image bytes; the stricter cleanup further down can
                                // still drop it, e.g. a picture with WawiId 0 and a URL passes
                                // here but is removed there.
                                foreach (ArtikelBild bild in eigenschaft.Wert.ArtikelBilder.Where(b => b.WawiId != 0 || b.Url.HasContent() || b.Image != null && b.Image.Length > 0))
                                {
                                    bilder.Add(bild);
                                }
                            }

                            foreach (ArtikelBild artikelBild in vako.ArtikelBilder)
                            {
                                bilder.Add(artikelBild);
                            }
                        }
                        break;
                    case ShopSettings.VarkombiBildReihenfolgeEnum.KindVater:
                        // Bilder II:
                        // inherit vako images
                        // do this here because unicorn does sync the extra child articles
                        foreach (VakoArtikel vako in artikel.VakoArtikel)
                        {
                            foreach (WertEigenschaft eigenschaft in vako.Eigenschaften.Where(x => x.Wert?.ArtikelBilder != null))
                            {
                                foreach (ArtikelBild bild in eigenschaft.Wert.ArtikelBilder.Where(b => b.WawiId != 0 || b.Url.HasContent() || b.Image != null && b.Image.Length > 0))
                                {
                                    bilder.Add(bild);
                                }
                            }

                            foreach (ArtikelBild artikelBild in vako.ArtikelBilder)
                            {
                                bilder.Add(artikelBild);
                            }
                        }

                        // Parent pictures may already be in the set through a child; removing and
                        // re-adding them places them behind the child pictures instead of where
                        // the child first added them.
                        foreach (ArtikelBild artikelBild in artikel.ArtikelBilder)
                        {
                            bilder.Remove(artikelBild);
                        }
                        // TrimExcess rebuilds the set's storage after the removals, before the
                        // parent pictures go back in.
                        bilder.TrimExcess();

                        foreach (ArtikelBild artikelBild in artikel.ArtikelBilder)
                        {
                            bilder.Add(artikelBild);
                        }
                        break;
                    default:
                        // Any other setting value aborts the whole picture check with an
                        // exception.
                        throw new ArgumentOutOfRangeException();
                }
                
                // The article's own list is replaced, so every later step and the caller see the
                // merged pictures.
                artikel.ArtikelBilder = bilder.ToList();
            }
            // A picture stays only if it has a non-zero WawiId and also a URL or image bytes;
            // operator precedence groups the URL and bytes tests together.
            artikel.ArtikelBilder.RemoveAll(b => b.WawiId == 0 || string.IsNullOrEmpty(b.Url) && (b.Image == null || b.Image.Length == 0));
            for (int i = 0; i < artikel.ArtikelBilder.Count; i++)
            {
                // Example: three remaining pictures get Sort 1, 2 and 3, and only the first is
                // flagged as default.
                artikel.ArtikelBilder[i].DefaultImage = i == 0;
                artikel.ArtikelBilder[i].Sort = i + 1;
            }
            // Each Sort value equals its position plus one, so this sort keeps the order just
            // assigned.
            artikel.ArtikelBilder.Sort((x, y) => x.Sort.CompareTo(y.Sort));

            // Set by the change callback through SetArtikelBild; once true, later pictures skip
            // Filter and the deletion and placeholder steps are not reached.
            bool interrupt = false;
            // check image duplication
            Dictionary<string, string> alreadyUploadedImages = new Dictionary<string, string>();
            // Only pictures up to the marketplace limit are filtered; e.g. 12 pictures with a
            // limit of 8 leave the last 4 unchecked, while the deletion pass below still receives
            // the full list.
            int max = Math.Min(artikel.ArtikelBilder.Count, marketplace.MaxPicturesOnMarketplace);
            // Without a separate image filter, each successful upload stores the article's Unicorn
            // hash with the picture; otherwise an empty hash is stored.
            bool useArtikelHash = !marketplace.Supports(Features.SEPARATE_IMAGE_FILTER);
            for (int j = 0; j < max; j++)
            {
                ArtikelBild artikelBild = artikel.ArtikelBilder[j];
                SetJob(String.Format("Check ArtikelBild from Artikel {0}: {1}", artikel, artikelBild));
                ProcessUtilsSettings.CheckAndThrottleCPU();

                // The if covers only the Filter call; the loop still runs SetJob and CPU
                // throttling for every index.
                if(!interrupt)
                UArtikel.Filter(Unicorn, Shop, artikel, artikelBild, add =>
                    {
                        // Called before every marketplace add, change and delete in this method.
                        LoadArtikelBilder(artikel);

                        // don't forget ArtikelBild.Image here; some shops use images from db, not media
                        string bildHash = string.Empty;
                        try
                        {
                            // Hash source by priority: image bytes, then the URL text, then the
                            // WawiId as text, so two pictures with equal bytes count as duplicates
                            // even when their URLs differ.
                            if (add.Image != null && add.Image.Length > 0)
                            {
                                bildHash = MediaUploadTask.GetFileHash(add.Image);
                            }

                            if (bildHash.IsNullOrEmpty() && add.Url.HasContent())
                            {
                                bildHash = HashUtils.CalculateMd5Hash(add.Url);
                            }

                            if (bildHash.IsNullOrEmpty())
                            {
                                bildHash = HashUtils.CalculateMd5Hash(add.WawiId.ToString());
                            }

                            // Computed before the upload; the success callback recomputes it.
                            string artikelHash = (useArtikelHash) ? HashUtils.CalculateUnicornHash(artikel) : string.Empty;
                            // The dictionary lives only for this call, so duplicates are detected
                            // among this article's pictures in this run; a repeat is marked with
                            // the PictureAlreadyUploaded error and never sent.
                            if (bildHash.HasContent() && alreadyUploadedImages.ContainsKey(bildHash))
                            {
                                UArtikel.Error(Unicorn, Shop, artikel, add, Common.Exceptions.ItemError.Artikel.Bilder.PictureAlreadyUploaded.ToList());
                                Log.Info("Bild was already uploaded.");
                                SetJob("Bild was already uploaded.");
                                return;
                            }

                            // Marked in progress before the hash is reserved and the upload
                            // starts.
                            UArtikel.InProgress(Unicorn, Shop, artikel, add);
                            try
                            {
                                if (bildHash.HasContent() && !alreadyUploadedImages.ContainsKey(bildHash))
                                {
                                    // Reserving the hash before the upload lets a later picture
                                    // with the same content be rejected even while this one is
                                    // still pending.
                                    alreadyUploadedImages.Add(bildHash, artikelHash);
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #8");
                                Log.Warning(e.Message, Shop);
                            }

                            SetJob(String.Format("AdddArtikelBild({0}: {1})", artikel, artikelBild));
                            marketplace.AdddArtikelBild(artikel, add,
                                shopId =>
                                {
                                    // Recomputed here so the stored hash reflects the article at
                                    // the moment the marketplace reports success, and written back
                                    // into the reservation.
                                    artikelHash = (useArtikelHash) ? HashUtils.CalculateUnicornHash(artikel) : string.Empty;

                                    // A null shop id keeps whatever ShopId the picture already
                                    // had.
                                    if (shopId != null)
                                        add.ShopId = shopId;
                                    
                                    try
                                    {
                                        if (bildHash.HasContent() && alreadyUploadedImages.ContainsKey(bildHash))
                                        {
                                            alreadyUploadedImages[bildHash] = artikelHash;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #9");
                                        Log.Warning(e.Message, Shop);
                                    }

                                    // The store record gets the recomputed article hash, which is
                                    // empty when the marketplace filters images separately.
                                    UArtikel.Success(Unicorn, Shop, artikel, add, hashArtikel: artikelHash);
    
                                    string msg =
                                        String.Format("Successfully addet Artikelbild({0}: {1})", artikel, artikelBild);
                                    Log.Info(msg);
                                    SetJob(msg);
                                },
                                errors =>
                                {
                                    try
                                    {
                                        // Releasing the reservation on failure lets a later
                                        // picture with the same hash be tried instead of being
                                        // reported as already uploaded.
                                        if (bildHash.HasContent() && alreadyUploadedImages.ContainsKey(bildHash))
                                        {
                                            alreadyUploadedImages.Remove(bildHash); // something went wrong - delete
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #10");
                                        Log.Warning(e.Message, Shop);
                                    }

                                    UArtikel.Error(Unicorn, Shop, artikel, add, errors);
                                    string msg =
                                        String.Format("Errors on adding Artikelbild({0}: {1}): {2}", artikel, artikelBild,
                                            errors.AsString());
                                    Log.Verbose(msg);
                                    SetJob(msg);
                                });
                        }
                        catch (Exception e)
                        {
                            // An exception from hashing or from the add call releases the
                            // reservation the same way as the error callback, then is logged
                            // rather than rethrown, so the remaining pictures are still checked.
                            try
                            {
                                if (bildHash.HasContent() && alreadyUploadedImages.ContainsKey(bildHash))
                                {
                                    alreadyUploadedImages.Remove(bildHash); // something went wrong - delete
                                }
                            }
                            catch (Exception f)
                            {
                                Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #11");
                                Log.Warning(f.Message, Shop);
                            }

                            string msg = String.Format("Could not add ArtikelBild {0} to Artikel {1}", artikelBild, artikel);
                            Log.Warning(msg);
                            Log.Warning(e.Message, Shop);
                            SetJob(msg);
                        }
                    },
                    change =>
                    {
                        try
                        {
                            LoadArtikelBilder(artikel);
                            // A true result stops filtering of the following pictures; if
                            // SetArtikelBild throws, the warning is logged and interrupt keeps its
                            // earlier value.
                            interrupt = SetArtikelBild(artikel, change, count);
                        }
                        catch (Exception e)
                        {
                            Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #13");
                            Log.Warning(e.Message, Shop);
                        }
                    });

            }

            // Returning here skips both the deletion pass and the placeholder check, so an
            // interrupted run neither deletes stale pictures nor adds or removes the placeholder.
            if (interrupt) return;

            // Given the full cleaned picture list, FilterDeleted hands each stored picture it
            // reports to this callback; a successful marketplace delete removes the store record,
            // and a failure goes to CouldNotDelete.
            UArtikel.FilterDeleted(Unicorn, Shop.Id, artikel.WawiId, artikel.ArtikelBilder, delete =>
            {
                LoadArtikelBilder(artikel);
                marketplace.DeleteeArtikelBild(artikel, delete,
                    ignore =>
                    {
                        try
                        {
                            UArtikel.Delete(Unicorn, Shop, artikel, delete);
                            SetJob(String.Format("Successfully deleted Artikel Bild for artikel {0}: {1}", artikel, delete));
                        }
                        catch (Exception e)
                        {
                            Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #15");
                            Log.Warning(e.Message, Shop);
                        }
                    },
                    error =>
                    {
                        try
                        {
                            CouldNotDelete(artikel, delete, error);
                        }
                        catch (Exception e)
                        {
                            Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #16");
                            Log.Warning(e.Message, Shop);
                        }
                    });
            });

            // check that it has at least one picture
            bool hasPictureOnline = false;
            // Only store records with status Scheduled or InProgress are inspected; a single one
            // with a positive WawiId is enough to count as a real picture.
            UArtikel.ForAll<ArtikelBild>(Unicorn, Shop, artikel, (UArtikel uArtikel) =>
            {
                try
                {
                    // found at least one picture; no dummy pic needed
                    if (uArtikel.ToSubArtikel<ArtikelBild>().WawiId > 0)
                    {
                        hasPictureOnline = true;
                    }
                }
                catch (Exception e)
                {
                    Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #18");
                    Log.Warning(e.Message, Shop);
                }
            }, StatusValue.Scheduled, StatusValue.InProgress);

            // A fresh placeholder is built on each run and looked up in the store by its WawiId to
            // see whether one was sent earlier.
            ArtikelBild dummyArtikelBild = ArtikelBild.CreateDummyImage();
            UArtikel dummyUArtikel = UArtikel.GetFromWawiId(Unicorn, Shop, artikel, dummyArtikelBild);

            // found a dummy pic in the database
            // if (artikel has at least one picture) -> delete
            // else -> do nothing
            if (dummyUArtikel != null)
            {
                // delete the dummy picture as there is at least one real image
                if (hasPictureOnline)
                {
                    try
                    {
                        // The fresh placeholder carries no shop id, so the one recorded in the
                        // store is copied onto it before the marketplace delete.
                        dummyArtikelBild.ShopId = dummyUArtikel.ShopArtId;
                        LoadArtikelBilder(artikel);
                        
                        marketplace.DeleteeArtikelBild(artikel, dummyArtikelBild,
                            ignore =>
                            {
                                try
                                {
                                    UArtikel.Delete(Unicorn, Shop, artikel, dummyArtikelBild);
                                    SetJob(String.Format("Successfully deleted Dummyartikelbild for artikel {0}: {1}", artikel, dummyArtikelBild));
                                }
                                catch (Exception e)
                                {
                                    Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #20");
                                    Log.Warning(e.Message, Shop);
                                }
                            },
                            error => { CouldNotDelete(artikel, dummyArtikelBild, error); });
                    }
                    catch (Exception e)
                    {
                        Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #21");
                        Log.Warning(e.Message, Shop);
                    }
                }
            }
            // did not find a dummy pic in the database
            // if (artikel has at least one picture) -> do nothing
            // else -> add a dummy pic
            else if (!hasPictureOnline)
            {
                try
                {
                    LoadArtikelBilder(artikel);
                    // Success records the placeholder like a normal picture, using the same
                    // article hash rule; errors are stored against it through UArtikel.Error.
                    marketplace.AdddArtikelBild(artikel, dummyArtikelBild,
                        shopId =>
                        {
                            try
                            {
                                string artikelHash = (useArtikelHash) ? HashUtils.CalculateUnicornHash(artikel) : string.Empty;

                                if (shopId != null)
                                    dummyArtikelBild.ShopId = shopId;
                                UArtikel.Success(Unicorn, Shop, artikel, dummyArtikelBild, hashArtikel: artikelHash);
                                SetJob(String.Format("Successfully addet Dummyartikelbild for artikel {0}: {1}", artikel, dummyArtikelBild));
                            }
                            catch (Exception e)
                            {
                                Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #22");
                                Log.Warning(e.Message, Shop);
                            }
                        },
                        errors =>
                        {
                            try
                            {
                                UArtikel.Error(Unicorn, Shop, artikel, dummyArtikelBild, errors);
                                SetJob(String.Format("Errors on adding Dummyartikelbild for artikel {0}: {1}: {2}", artikel,
                                    dummyArtikelBild, errors.AsString()));
                            }
                            catch (Exception e)
                            {
                                Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #23");
                                Log.Warning(e.Message, Shop);
                            }
                        });
                }
                catch (Exception e)
                {
                    Log.Warning("TaskSyncArtikel::CheckArtikelBilder() #24");
                    Log.Warning(e.Message, Shop);
                }
            }
        }

        /// <summary>
        /// Returns at once for an article without children.
        /// </summary>
        private void CheckVakos(Artikel artikel, ActionValue action)
        {
            if (artikel.VakoArtikel.Count == 0) return;

            // Runs before any logging here, and again for each child below.
            CheckForInterruptFlag();

            Log.Verbose("CheckVakos({0})", artikel);
            SetJob(String.Format("{0}({1})", nameof(CheckVakos), artikel));

            bool novakoChildListing = false;
            // The per-article attribute novakochildlisting can turn child listing off; an empty
            // value leaves the flag false, and if decoding throws, the warning is logged and the
            // flag also stays false.
            if (artikel.FunktionsAttribute.ContainsKey("novakochildlisting"))
            {
                try
                {
                    if (artikel.FunktionsAttribute["novakochildlisting"].HasContent())
                    {
                        novakoChildListing = artikel.FunktionsAttribute["novakochildlisting"].DecodeBool();
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e.Message, Shop);
                }
            }

            // The emulated Vako is shown independent of the new feature!
            if (marketplace.SupportsSome(Features.ARTIKEL_SUBITEMS, Features.ARTIKEL_VARIANTS) ||
                (marketplace.Supports(Features.ARTIKEL_EMULATED_VARIANTS) && ShopSettings.ForceEmulatedVakos))
            {
                // Children are processed only when both the shop setting and the article attribute
                // leave child listing enabled, and the outer condition needs native sub-items or
                // variants, or emulated variants with ForceEmulatedVakos set.
                if (!ShopSettings.NoVakoChildListing && !novakoChildListing)
                {
                    // Changed children are collected first and handled in a second loop, so every
                    // change check finishes before any HandleVako call starts.
                    List<VakoArtikel> changed = new List<VakoArtikel>();

                    // deleteFile is false when the marketplace handles variants natively or is DeepL;
                    // UVariant.CheckAction takes no such flag, so nothing reads it.
                    bool deleteFile = true;
                    
                    try
                    {
                        // Durchkopplung
                        if (marketplace.Supports(Features.ARTIKEL_VARIANTS) &&
                            !ShopSettings.ForceEmulatedVakos)
                        {
                            // The shop connected supports variants and the user wants to use them, because
                            // ForceEmulatedVakos is false. No need to sync Child articles of variant parents -
                            // Handled by the shops itself!
                            deleteFile = false;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }

                    if (marketplace is DeepLConnector)
                    {
                        // DeepL has no concept of variants - also no Vakos. Always
                        // create a separate product file in the uploadPath for the Vakos.
                        deleteFile = false;
                    }

                    foreach (VakoArtikel sub in artikel.VakoArtikel)
                    {
                        // With NoSimpleVariantAllowedAnymore set, a child with WawiId -1 is only
                        // logged and skipped; without ApplicationSettings this check is off and
                        // the child takes the normal path.
                        if (ApplicationSettings != null && ApplicationSettings.NoSimpleVariantAllowedAnymore && sub.WawiId == -1)
                        {
                            // Emulated ChildArticle is no longer supported!
                            Log.Warning(
                                $"unicorn doesn't support simple variants anymore. Please use Variationskombination (\"Vako\") instead of a simple variant. unicorn will skip the variant ({sub}) now and will not sync it with the marketplace."
                            );
                        }
                        else
                        {
                            // A failure for one child is logged and the loop continues with the
                            // next.
                            try
                            {
                                CheckForInterruptFlag();
                                ProcessUtilsSettings.CheckAndThrottleCPU();

                                // Emulated variants without Wawi ID or properties are empty.
                                // do not sync as real product.
                                if (sub.WawiId != -1 || (sub.Eigenschaften != null && sub.Eigenschaften.Count > 0) || (sub.EigenschaftenNamen != null && sub.EigenschaftenNamen.Count > 0))
                                {
                                    // Forcierte Vako Kindartikel löschen
                                    // check if VarKom child has changed
                                    UVariant.CheckAction(Unicorn, Shop, sub, action);
                                    // CheckAction has already been applied with the given action
                                    // before this change test; reaching it needs a WawiId other
                                    // than -1 or at least one property or property name, so a
                                    // WawiId -1 child with both lists empty or null is neither
                                    // checked nor collected.
                                    if (UVariant.HasChanged(Unicorn, Shop, sub))
                                    {
                                        changed.Add(sub);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e.Message, Shop);
                            }
                        }
                    }

                    foreach (VakoArtikel sub in changed)
                    {
                        try
                        {
                            // Each changed child is handed over on its own; an exception is logged
                            // and the remaining children still run.
                            HandleVako(sub);
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e.Message, Shop);
                        }
                    }
                }
            }
        }
    }
}
