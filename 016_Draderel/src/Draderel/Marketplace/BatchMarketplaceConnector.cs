/*
 * Queues marketplace writes for articles, categories, images, attributes, variants, cross-selling,
 * category links and order updates in one batch per operation, rather than sending each item at
 * once. Each single-item override marks state where needed and adds the item with its callbacks to
 * its batch. The batch hands gathered ResultTask lists to the list overload of the same name,
 * which is empty here for a concrete connector to override. Flush runs the base flush, then drains
 * every batch in a fixed order. Article, category and variant deletes first pass private checks
 * that answer suppressed items with an error, and variants can be routed through the article path
 * when the shop emulates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Marketplace
{
    /// <summary>
    /// Stellt einen Connector dar, der Batch verarbeitet
    /// </summary>
    public abstract class BatchMarketplaceConnector : MarketplaceConnector
    {
        #region Private Felder
        /// <summary>
        /// Stellt einen Batch dar, um Artikel hinzuzufügen
        /// </summary>
        private readonly BatchList<Artikel> addArtikelBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikel zu setzen
        /// </summary>
        private readonly BatchList<Artikel> setArtikelBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikel quick zu setzen
        /// </summary>
        private readonly BatchList<Artikel> setArtikelQuickBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikel zu löschen
        /// </summary>
        private readonly BatchList<Artikel> deleteArtikelBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Kategorien hinzuzufügen
        /// </summary>
        private readonly BatchList<Kategorie> addKategorieBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Kategorien zu setzen
        /// </summary>
        private readonly BatchList<Kategorie> setKategorieBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Kategorien zu löschen
        /// </summary>
        private readonly BatchList<Kategorie> deleteKategorieBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Cross-Selling-Artikel hinzuzufügen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, Artikel> addCrosssellingBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Cross-Selling-Artikel zu löschen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, Artikel> deleteCrosssellingBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikelattribute hinzuzufügen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, ArtikelAttribut> addAttributBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikelattribute zu setzen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, ArtikelAttribut> setAttributBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikelattribute zu löschen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, ArtikelAttribut> deleteAttributBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikelkategorien hinzuzufügen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, Kategorie> addKategorieLinkBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikelkategorien zu löschen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, Kategorie> deleteKategorieLinkBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikelbilder hinzuzufügen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, ArtikelBild> addArtikelBildBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikelbilder zu setzen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, ArtikelBild> setArtikelBildBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Artikelbilder zu löschen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, ArtikelBild> deleteArtikelBildBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Vako-Bilder hinzuzufügen
        /// </summary>
        private readonly BatchDictionaryList<Tuple<Artikel, VakoArtikel>, ArtikelBild> addVakoBildBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Vako-Bilder zu setzen
        /// </summary>
        private readonly BatchDictionaryList<Tuple<Artikel, VakoArtikel>, ArtikelBild> setVakoBildBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Vako-Bilder zu löschen
        /// </summary>
        private readonly BatchDictionaryList<Tuple<Artikel, VakoArtikel>, ArtikelBild> deleteVakoBildBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Vako-Artikel hinzuzufügen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, VakoArtikel> addVakoArtikelBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Vako-Artikel zu setzen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, VakoArtikel> setVakoArtikelBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Vako-Artikel zu löschen
        /// </summary>
        private readonly BatchDictionaryList<Artikel, VakoArtikel> deleteVakoArtikelBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Bestellungen versendet zu setzen
        /// </summary>
        private readonly BatchList<BestellVersandInfo, VersandInfo, List<ItemError>> setVersandBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Bestellungen bezahlt zu setzen
        /// </summary>
        private readonly BatchList<BestellungsInfo> setBezahltBatch;

        /// <summary>
        /// Stellt einen Batch dar, um Bestellungen zu stornieren
        /// </summary>
        private readonly BatchList<Storno> setStornoBatch;
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Erzeugt einen neuen MarketplaceConnector für den angegebenen Shop und setzt den angegebenen Namen
        /// </summary>
        protected BatchMarketplaceConnector(UShop shop, string name, params Features[] supportedFeatures)
            : base(shop, name, supportedFeatures)
        {
            // Each batch gets BatchSize and the handler it calls with gathered tasks. Method
            // groups such as AddArtikel resolve to the list overloads below, not the single-item
            // overrides, because the handler delegate takes a list of ResultTask. BatchSize is
            // virtual and read here in the base constructor, so a derived override runs before the
            // derived constructor body and must not rely on fields that body sets.
            addArtikelBatch = new BatchList<Artikel>(BatchSize, AddArtikel);
            setArtikelBatch = new BatchList<Artikel>(BatchSize, SetArtikel);
            setArtikelQuickBatch = new BatchList<Artikel>(BatchSize, SetArtikelQuick);
            // Deletes are wired to CheckDeleteArtikel instead of DeleteArtikel, so suppressed
            // articles are answered with an error before the list reaches the connector.
            deleteArtikelBatch = new BatchList<Artikel>(BatchSize, CheckDeleteArtikel);

            // The category add batch is the only one given a fixed size of 1 instead of BatchSize.
            addKategorieBatch = new BatchList<Kategorie>(1, AddKategorie);
            setKategorieBatch = new BatchList<Kategorie>(BatchSize, SetKategorie);
            // As with articles, category deletes go through a private check first.
            deleteKategorieBatch = new BatchList<Kategorie>(BatchSize, CheckDeleteKategorie);
            
            // Dictionary batches take a key as well as an item, and their handlers receive the
            // key, here the parent article, together with the tasks gathered for it.
            addArtikelBildBatch = new BatchDictionaryList<Artikel, ArtikelBild>(BatchSize, AddArtikelBild);
            setArtikelBildBatch = new BatchDictionaryList<Artikel, ArtikelBild>(BatchSize, SetArtikelBild);
            deleteArtikelBildBatch = new BatchDictionaryList<Artikel, ArtikelBild>(BatchSize, DeleteArtikelBild);

            // The key is an article and variant Tuple, which these lambdas unpack into the
            // three-argument list overloads; System.Tuple compares its items, so separate tuples
            // built for the same pair are equal keys.
            addVakoBildBatch = new BatchDictionaryList<Tuple<Artikel, VakoArtikel>, ArtikelBild>(BatchSize, (tuple, artikelbild) => AddVakoBild(tuple.Item1, tuple.Item2, artikelbild));
            setVakoBildBatch = new BatchDictionaryList<Tuple<Artikel, VakoArtikel>, ArtikelBild>(BatchSize, (tuple, artikelbild) => SetVakoBild(tuple.Item1, tuple.Item2, artikelbild));
            deleteVakoBildBatch = new BatchDictionaryList<Tuple<Artikel, VakoArtikel>, ArtikelBild>(BatchSize, (tuple, artikelbild) => DeleteVakoBild(tuple.Item1, tuple.Item2, artikelbild));

            // These batches are typed on Artikel, and the overrides below add their CrossSelling
            // argument to them, so it reaches the list overload as an Artikel task.
            addCrosssellingBatch = new BatchDictionaryList<Artikel, Artikel>(BatchSize, AddCrossselling);
            deleteCrosssellingBatch = new BatchDictionaryList<Artikel, Artikel>(BatchSize, DeleteCrossselling);

            addAttributBatch = new BatchDictionaryList<Artikel, ArtikelAttribut>(BatchSize, AddArtikelAttribut);
            setAttributBatch = new BatchDictionaryList<Artikel, ArtikelAttribut>(BatchSize, SetArtikelAttribut);
            deleteAttributBatch = new BatchDictionaryList<Artikel, ArtikelAttribut>(BatchSize, DeleteArtikelAttribut);

            addKategorieLinkBatch = new BatchDictionaryList<Artikel, Kategorie>(BatchSize, AddKategorieLink);
            deleteKategorieLinkBatch = new BatchDictionaryList<Artikel, Kategorie>(BatchSize, DeleteKategorieLink);

            // Variant adds and sets go straight to their list overloads.
            addVakoArtikelBatch = new BatchDictionaryList<Artikel, VakoArtikel>(BatchSize, AddVako);
            setVakoArtikelBatch = new BatchDictionaryList<Artikel, VakoArtikel>(BatchSize, SetVako);
            // Variant deletes pass through CheckDeleteVako, which can drop or reject tasks before
            // DeleteVako sees them.
            deleteVakoArtikelBatch = new BatchDictionaryList<Artikel, VakoArtikel>(BatchSize, CheckDeleteVako);

            // Three type arguments: the shipping info item, the VersandInfo given to the success
            // callback, and the List<ItemError> given to the error callback, matching the callback
            // types of SetVersendet.
            setVersandBatch = new BatchList<BestellVersandInfo, VersandInfo, List<ItemError>>(BatchSize, SetVersendet);

            setBezahltBatch = new BatchList<BestellungsInfo>(BatchSize, SetBezahlt);

            setStornoBatch = new BatchList<Storno>(BatchSize, SetStorno);
        }

        #endregion

        #region abstract implementierungen
        /// <summary>
        /// Size handed to every batch except the category add batch; a derived connector overrides
        /// it to change that size from the default of 10.
        /// </summary>
        protected virtual int BatchSize => 10;

        /// <summary>
        /// Each batch is drained in its own try, so one failing batch does not stop the later ones.
        /// A NotImplementedException is ignored without logging, while any other exception is
        /// logged as a warning and not rethrown. Order: the four article batches, categories,
        /// cross-selling, attributes, category links, article images, variant adds, variant images,
        /// variant sets and deletes, then shipping, payment and cancellation.
        /// </summary>
        public override void Flush()
        {
            // The base flush completes before any batch here is drained.
            base.Flush();

            try
            {
                // A handler that throws NotImplementedException is skipped silently; only other
                // exceptions reach the log.
                addArtikelBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                // The exception stops at this point, so the caller of Flush does not see it. Tasks
                // in the failed batch get callbacks only if the handler invoked them before
                // throwing.
                Log.Warning(e);
            }


            try
            {
                setArtikelBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                setArtikelQuickBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // Article deletes are drained after the article add, set and quick-set batches.
                deleteArtikelBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // Category adds are drained only after all four article batches.
                addKategorieBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                setKategorieBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                deleteKategorieBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // Cross-selling is drained after every article and category batch.
                addCrosssellingBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                deleteCrosssellingBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                addAttributBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                setAttributBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                deleteAttributBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // Category links are drained after all three category batches.
                addKategorieLinkBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                deleteKategorieLinkBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // Article image batches follow the attribute and link batches.
                addArtikelBildBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                setArtikelBildBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                deleteArtikelBildBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // Variant adds are drained before any variant image batch, while variant sets and
                // deletes come after them.
                addVakoArtikelBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // Variant image batches flush after the variant adds above, so a new variant
                // exists before its images are sent.
                addVakoBildBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                setVakoBildBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                deleteVakoBildBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // Variant sets run after all three variant image batches.
                setVakoArtikelBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                deleteVakoArtikelBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // Order updates come last: shipping, then payment, then cancellation.
                setVersandBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                setBezahltBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                setStornoBatch.Flush();
            }
            catch (NotImplementedException) { }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Fügt einen Artikel zum angegebenen Shop hinzu
        /// Die onSuccess-Action muss den Wert {uploadId} enthalten
        /// </summary>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // The article is marked in progress in Unicorn when it is queued, not when its batch
            // is sent.
            UArtikel.InProgress(Unicorn, Shop, artikel);

            // Nothing is sent here; the article waits in addArtikelBatch with its callbacks until
            // the batch hands it on or Flush drains it.
            addArtikelBatch.Add(artikel, onSuccess, onError);
        }


        /// <summary>
        /// Fügt einen Artikel zum angegebenen Shop hinzu
        /// Die onSuccess-Action muss den Wert {uploadId} enthalten
        /// </summary>
        public virtual void AddArtikel(List<ResultTask<Artikel>> artikelList)
        {

        }


        /// <summary>
        /// Setzt einen Artikel im angegebenen Shop
        /// Die onSuccess-Action muss den Wert {uploadId} enthalten
        /// </summary>
        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // The in-progress mark is set at queue time here as well.
            UArtikel.InProgress(Unicorn, Shop, artikel);

            // Callbacks travel with the article in its ResultTask and are invoked by whichever
            // list overload handles the batch.
            setArtikelBatch.Add(artikel, onSuccess, onError);
        }

        /// <summary>
        /// Setzt einen Artikel im angegebenen Shop
        /// Die onSuccess-Action muss den Wert {uploadId} enthalten
        /// </summary>
        public virtual void SetArtikel(List<ResultTask<Artikel>> artikelList)
        {

        }


        /// <summary>
        /// Setze kurziefristig den Preis, Bestand und den Lieferterminstatus des Artikels
        /// </summary>

        public override void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Quick sets are marked and queued separately from full sets, in their own batch.
            UArtikel.InProgress(Unicorn, Shop, artikel);

            setArtikelQuickBatch.Add(artikel, onSuccess, onError);
        }

        /// <summary>
        /// Setze kurziefristig den Preis, Bestand und den Lieferterminstatus des Artikels
        /// </summary>
        public virtual void SetArtikelQuick(List<ResultTask<Artikel>> artikelList)
        {

        }


        /// <summary>
        /// Löscht den Artikel mit der angegebenen ID im angegebenen Shop
        /// </summary>
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // The in-progress mark is set even for an article that CheckDeleteArtikel later
            // rejects as suppressed.
            UArtikel.InProgress(Unicorn, Shop, artikel);

            // Queued for CheckDeleteArtikel, not for the DeleteArtikel list overload directly.
            deleteArtikelBatch.Add(artikel, onSuccess, onError);
        }

        /// <summary>
        /// gibt einen Artikel aus dem Shop zurück
        /// </summary>
        public override Artikel GetArtikel(Artikel artikel, bool getForCheckIfAddIsNeedet = false)
        {
            // Returns null here whatever the arguments; a connector that can read articles back
            // overrides it.
            return null;
        }

        /// <summary>
        /// Löscht den Artikel mit der angegebenen ID im angegebenen Shop
        /// </summary>
        private void CheckDeleteArtikel(List<ResultTask<Artikel>> artikelList)
        {
            // IsSuppressed is called once per task, and the boolean key gives at most two groups,
            // so DeleteArtikel is called at most once per batch. Example: three tasks, one
            // suppressed, give one ArticleWasSuppressed error and one DeleteArtikel call with the
            // other two.
            var groups = artikelList.GroupBy(a => UArtikel.IsSuppressed(Unicorn, Shop, a.Item)).Select(g => new { suppressed = g.Key, tasks = g.ToList() }).ToList();
            foreach (var g in groups)
            {
                if (g.suppressed)
                {
                    foreach (var a in g.tasks)
                    {
                        // Each suppressed task receives its own error list, and none of these
                        // tasks reaches DeleteArtikel.
                        a.OnError(ItemError.Artikel.Allgemeines.ArticleWasSuppressed.ToList());
                    }

                    continue;
                }

                // Reached only for the unsuppressed group; an empty task list produces no groups
                // and no call.
                DeleteArtikel(g.tasks);
            }
        }

        /// <summary>
        /// Receives only article deletes that CheckDeleteArtikel found unsuppressed.
        /// </summary>
        public virtual void DeleteArtikel(List<ResultTask<Artikel>> artikelList)
        {

        }

        /// <summary>
        /// The cross-selling item is queued under the article as its key, and unlike the article
        /// methods nothing is marked in progress first.
        /// </summary>
        public override void AddCrossselling(Artikel artikel, CrossSelling crossArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            addCrosssellingBatch.Add(artikel, crossArtikel, onSuccess, onError);
        }
        /// <summary>
        /// Receives the article key with the cross-selling tasks gathered for it.
        /// </summary>
        public virtual void AddCrossselling(Artikel artikel, List<ResultTask<Artikel>> artikelList)
        {

        }

        /// <summary>
        /// Cross-selling deletes have no suppression check, unlike article deletes.
        /// </summary>
        public override void DeleteCrossselling(Artikel artikel, CrossSelling crossArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            deleteCrosssellingBatch.Add(artikel, crossArtikel, onSuccess, onError);
        }
        public virtual void DeleteCrossselling(Artikel artikel, List<ResultTask<Artikel>> artikelList)
        {

        }


        /// <summary>
        /// Attribute writes are queued under their article, so the list overloads get one article
        /// with its attribute tasks.
        /// </summary>
        public override void AddArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            addAttributBatch.Add(artikel, artikelAttribut, onSuccess, onError);
        }
        public virtual void AddArtikelAttribut(Artikel artikel, List<ResultTask<ArtikelAttribut>> attributList)
        {

        }

        /// <summary>
        /// Sets use their own batch, apart from adds and deletes of attributes.
        /// </summary>
        public override void SetArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            setAttributBatch.Add(artikel, artikelAttribut, onSuccess, onError);
        }
        public virtual void SetArtikelAttribut(Artikel artikel, List<ResultTask<ArtikelAttribut>> attributList)
        {

        }

        /// <summary>
        /// Attribute deletes go straight to the batch without a suppression check.
        /// </summary>
        public override void DeleteArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            deleteAttributBatch.Add(artikel, artikelAttribut, onSuccess, onError);
        }
        public virtual void DeleteArtikelAttribut(Artikel artikel, List<ResultTask<ArtikelAttribut>> attributList)
        {

        }

        /// <summary>
        /// Whether the add is still needed is read before the variant is marked in progress, and
        /// that result is kept for the check further down.
        /// </summary>
        public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            var actionAlreadyExecuted = UVariant.ActionNotNeededAnymore(Unicorn, Shop, vako, ActionValue.Add);

            UVariant.InProgress(Unicorn, Shop, vako);

            // With VarianteAlsArtikel, or with VariantsAsAttributes plus ForceEmulatedVakos, the
            // variant is sent as an article. UpdateFromWawiId runs for the parent, then
            // AdddArtikel gets the caller's callbacks. This path returns before the
            // actionAlreadyExecuted check, so it proceeds even when that flag is true.
            if (Supports(Features.VarianteAlsArtikel)|| 
                (Supports(Features.VariantsAsAttributes) && ShopSettings.ForceEmulatedVakos))
            {
                UKategorie.UpdateFromWawiId(Unicorn, Shop, artikel);
                AdddArtikel(vako, onSuccess, onError); 
                return; 
            }
            
            // Only the batched path honours the earlier check; it logs and returns without calling
            // onSuccess or onError.
            if (actionAlreadyExecuted)
            {
                Log.ReleaseVerbose("AddVako not needet anymore");
                return;
            }

            // Queued under the parent article.
            addVakoArtikelBatch.Add(artikel, vako, onSuccess, onError);
        }
        public virtual void AddVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
        {

        }

        /// <summary>
        /// Unlike AddVako and DeleteVako, no check for a no-longer-needed action is made, so every
        /// call is either sent as an article or queued.
        /// </summary>
        public override void SetVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            UVariant.InProgress(Unicorn, Shop, vakoArtikel);

            if (Supports(Features.VarianteAlsArtikel) ||
                (Supports(Features.VariantsAsAttributes) && ShopSettings.ForceEmulatedVakos))
            {
                UKategorie.UpdateFromWawiId(Unicorn, Shop, artikel);
                // Sent through SettArtikel with the caller's callbacks after the category update
                // for the parent.
                SettArtikel(vakoArtikel, onSuccess, onError);
                return; 
            }

            setVakoArtikelBatch.Add(artikel, vakoArtikel, onSuccess, onError);
        }
        public virtual void SetVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
        {

        }

        public override void DeleteVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // As in AddVako, the not-needed state is read before InProgress runs.
            var actionAlreadyExecuted = UVariant.ActionNotNeededAnymore(Unicorn, Shop, vakoArtikel, ActionValue.Del);

            UVariant.InProgress(Unicorn, Shop, vakoArtikel);

            if (Supports(Features.VarianteAlsArtikel) ||
                (Supports(Features.VariantsAsAttributes) && ShopSettings.ForceEmulatedVakos))
            {
                // The emulated delete goes to DeleteeArtikel without the UpdateFromWawiId call
                // that the add and set paths make.
                DeleteeArtikel(vakoArtikel, onSuccess, onError);
                return;
            }

            // A delete found unneeded at queue time returns with no callback.
            if (actionAlreadyExecuted)
            {
                Log.ReleaseVerbose("DeleteVako not needet anymore");
                return;
            }

            // Queued for CheckDeleteVako, which checks the not-needed state again when the batch
            // is handled.
            deleteVakoArtikelBatch.Add(artikel, vakoArtikel, onSuccess, onError);
        }

        /// <summary>
        /// Each call covers one parent article and its queued variant deletes. Tasks are grouped by
        /// IsSuppressed, and inside each group every task is checked again. Tasks whose delete is
        /// no longer needed are dropped with no callback, suppressed ones get VariantWasSuppressed,
        /// and the rest are collected. Example: A suppressed, B no longer needed, C plain gives an
        /// error for A, nothing for B, and C passed to DeleteVako.
        /// </summary>
        private void CheckDeleteVako(Artikel artikel, List<ResultTask<VakoArtikel>> artikelList)
        {
            var groups = artikelList.GroupBy(a => UVariant.IsSuppressed(Unicorn, Shop, a.Item)).Select(g => new { suppressed = g.Key, tasks = g.ToList() }).ToList();
            foreach (var g in groups)
            {
                var tasksToDelete = new List<ResultTask<VakoArtikel>>();
                foreach (var a in g.tasks)
                {
                    // This test comes first, so a suppressed variant whose delete is no longer
                    // needed gets no error either.
                    if (!UVariant.ActionNotNeededAnymore(Unicorn, Shop, a.Item, ActionValue.Del))
                    {
                        if (UVariant.IsSuppressed(Unicorn, Shop, a.Item))
                        {
                            a.OnError(ItemError.Artikel.Varianten.VariantWasSuppressed.ToList());
                        }
                        else
                        {
                            tasksToDelete.Add(a);
                        }
                    }
                }

                // Skipped when every task in a group was dropped or rejected, so DeleteVako never
                // gets an empty list, but with two groups it can be called twice for one article.
                if (tasksToDelete.Count > 0)
                    DeleteVako(artikel, tasksToDelete);
            }
        }

        /// <summary>
        /// Receives only variant deletes that are still needed and not suppressed.
        /// </summary>
        public virtual void DeleteVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
        {

        }

        /// <summary>
        /// Article images are queued under their article with no in-progress mark.
        /// </summary>
        public override void AddArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            addArtikelBildBatch.Add(artikel, artikelBild, onSuccess, onError);
        }
        public virtual void AddArtikelBild(Artikel artikel, List<ResultTask<ArtikelBild>> artikelBilder)
        {

        }
        public override void SetArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            setArtikelBildBatch.Add(artikel, artikelBild, onSuccess, onError);
        }
        public virtual void SetArtikelBild(Artikel artikel, List<ResultTask<ArtikelBild>> artikelBilder)
        {

        }
        public override void DeleteArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            deleteArtikelBildBatch.Add(artikel, artikelBild, onSuccess, onError);
        }
        public virtual void DeleteArtikelBild(Artikel artikel, List<ResultTask<ArtikelBild>> artikelBilder)
        {

        }

        /// <summary>
        /// A new Tuple of article and variant is built for each call and serves as the batch key.
        /// </summary>
        public override void AddVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            addVakoBildBatch.Add(new Tuple<Artikel, VakoArtikel>(artikel, vakoArtikel), artikelBild, onSuccess, onError);
        }
        public virtual void AddVakoBild(Artikel artikel, VakoArtikel vakoArtikel, List<ResultTask<ArtikelBild>> artikelBilder)
        {

        }
        /// <summary>
        /// Set and delete of variant images use separate batches, keyed the same way.
        /// </summary>
        public override void SetVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            setVakoBildBatch.Add(new Tuple<Artikel, VakoArtikel>(artikel, vakoArtikel), artikelBild, onSuccess, onError);
        }
        public virtual void SetVakoBild(Artikel artikel, VakoArtikel vakoArtikel, List<ResultTask<ArtikelBild>> artikelBilder)
        {

        }
        public override void DeleteVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            deleteVakoBildBatch.Add(new Tuple<Artikel, VakoArtikel>(artikel, vakoArtikel), artikelBild, onSuccess, onError);
        }
        public virtual void DeleteVakoBild(Artikel artikel, VakoArtikel vakoArtikel, List<ResultTask<ArtikelBild>> artikelBilder)
        {

        }

        /// <summary>
        /// Fügt eine Kategorie dem angegebenen Shop hinzu
        /// Die onSuccess-Action muss den Wert {uploadId} enthalten (für Eltern-Kategorien)
        /// </summary>
        public override void AddKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Queued in the category add batch, which has a size of 1.
            addKategorieBatch.Add(kategorie, onSuccess, onError);
        }

        /// <summary>
        /// Fügt eine Kategorie dem angegebenen Shop hinzu
        /// Die onSuccess-Action muss den Wert {uploadId} enthalten (für Eltern-Kategorien)
        /// </summary>
        public virtual void AddKategorie(List<ResultTask<Kategorie>> kategorien)
        {

        }

        /// <summary>
        /// Setzt eine Kategorie in dem angegebenen Shop
        /// </summary>
        public override void SetKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Category sets use the regular BatchSize.
            setKategorieBatch.Add(kategorie, onSuccess, onError);
        }

        /// <summary>
        /// Setzt eine Kategorie in dem angegebenen Shop
        /// </summary>
        public virtual void SetKategorie(List<ResultTask<Kategorie>> kategorien)
        {

        }

        /// <summary>
        /// Löscht die Kategorie im Shop
        /// </summary>
        public override void DeleteKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Queued for CheckDeleteKategorie, which filters suppressed categories first.
            deleteKategorieBatch.Add(kategorie, onSuccess, onError);
        }

        /// <summary>
        /// Löscht die Kategorie im Shop
        /// </summary>
        private void CheckDeleteKategorie(List<ResultTask<Kategorie>> artikelList)
        {
            // Works like CheckDeleteArtikel: suppressed categories each get CategoryWasSuppressed,
            // and the rest go to DeleteKategorie in a single call per batch.
            var groups = artikelList.GroupBy(a => UKategorie.IsSuppressed(Unicorn, Shop, a.Item)).Select(g => new { suppressed = g.Key, tasks = g.ToList() }).ToList();
            foreach (var g in groups)
            {
                if (g.suppressed)
                {
                    foreach (var a in g.tasks)
                    {
                        a.OnError(ItemError.Kategorien.CategoryWasSuppressed.ToList());
                    }

                    continue;
                }

                // Reached only for the unsuppressed group.
                DeleteKategorie(g.tasks);
            }
        }

        /// <summary>
        /// Receives only category deletes that were found unsuppressed.
        /// </summary>
        public virtual void DeleteKategorie(List<ResultTask<Kategorie>> kategorien)
        {

        }

        /// <summary>
        /// Verknüpft einen Artikel mit einer Kategorie im angegebenen Shop
        /// </summary>
        public override void AddKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // The link is queued under the article, so the list overload receives one article with
            // the categories to link.
            addKategorieLinkBatch.Add(artikel, kategorie, onSuccess, onError);
        }

        /// <summary>
        /// Verknüpft einen Artikel mit einer Kategorie im angegebenen Shop
        /// </summary>
        public virtual void AddKategorieLink(Artikel artikel, List<ResultTask<Kategorie>> kategorien)
        {

        }

        /// <summary>
        /// deletes the link between Artikel and Kategorie
        /// </summary>
        public override void DeleteKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Link deletes are queued without a suppression check.
            deleteKategorieLinkBatch.Add(artikel, kategorie, onSuccess, onError);
        }

        /// <summary>
        /// deletes the link between Artikel and Kategorie
        /// </summary>
        public virtual void DeleteKategorieLink(Artikel artikel, List<ResultTask<Kategorie>> kategorien)
        {

        }

        /// <summary>
        /// Setzt sendungsbezogene Informationen
        /// Darf nicht aufgerufen werden, falls null übergeben wird
        /// </summary>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            // The success callback of this batch receives a VersandInfo, not a string like the
            // other batches.
            setVersandBatch.Add(info, onSuccess, onError);
        }

        /// <summary>
        /// Setzt sendungsbezogene Informationen
        /// Darf nicht aufgerufen werden, falls null übergeben wird
        /// </summary>
        public virtual void SetVersendet(List<ResultTask<BestellVersandInfo, VersandInfo, List<ItemError>>> infos)
        {

        }

        /// <summary>
        /// Setzt die Bestellung auf bezahlt
        /// </summary>
        public override void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Payment updates are drained after shipping updates in Flush.
            setBezahltBatch.Add(info, onSuccess, onError);
        }

        /// <summary>
        /// Setzt die Bestellung auf bezahlt
        /// </summary>
        public virtual void SetBezahlt(List<ResultTask<BestellungsInfo>> infos)
        {

        }

        /// <summary>
        /// Storniert die angegebene Bestellung
        /// </summary>
        public override void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Cancellations are the last batch Flush drains.
            setStornoBatch.Add(info, onSuccess, onError);
        }

        /// <summary>
        /// Storniert die angegebene Bestellung
        /// </summary>
        public virtual void SetStorno(List<ResultTask<Storno>> infos)
        {

        }
        #endregion       
    }
}
