/*
 * Acts as a marketplace connector whose article and variant operations all do the same thing. Add,
 * update and delete each report success with the article's WawiId, remove that article's shop link
 * in the Wawi database, then mark the local article or variant record as successful and delete it.
 * OnCreate must run before any of these, because it fills _shopSettings, which every Wawi delete
 * reads for ShopInsteadOfTrigger. OnCreate also forces automatic translation on and narrows the
 * supported languages to German plus a configured target that DeepL can handle. Shipping, payment
 * and cancellation callbacks only report success with null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Enums;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using BestellungsInfo = Draderel.Common.Interface.BestellungsInfo;


namespace Draderel.Marketplace.DeepL
{

    public class DeepLConnector : MarketplaceConnector
    {
        /// <summary>
        /// The base receives the features this connector handles. The language list is cleared here
        /// and only rebuilt in OnCreate, so it is empty until then.
        /// </summary>
        public DeepLConnector(UShop shop) : base(shop, "DeepL", new[] { Features.Artikel, Features.Variationen, Features.AnnullierteArtikel, Features.Kategorien, Features.Attribute })
        {
            SupportedLanguages.Clear();
        }

        /// <summary>
        /// 1440 minutes is 24 hours (1440 / 60).
        /// </summary>
        public override int SuppressMinutes => 1440;

        /// <summary>
        /// Starts empty, and no code in this class adds to it.
        /// </summary>
        public override List<Bestellung> Bestellungen { get; } = new List<Bestellung>();

        /// <summary>
        /// Typed view of the shop settings. It stays null until OnCreate assigns it, and every Wawi
        /// delete below reads ShopInsteadOfTrigger from it.
        /// </summary>
        private DeepLShopSettings _shopSettings = null;

        public override void OnCreate()
        {
            base.OnCreate();

            // Supplies SpracheTarget for the language check and ShopInsteadOfTrigger for the Wawi
            // deletes.
            _shopSettings = ShopSettings.To<DeepLShopSettings>();

            // Automatisch Übersetzen muss aktiviert sein
            if (ShopSettings.DeepLAutomaticActive == false)
            {
                // If the flag is off, it is switched on and saved at once through
                // SettingsConnector, so later calls find it set and skip the save.
                ShopSettings.DeepLAutomaticActive = true;
                SettingsConnector.SaveSettings(Unicorn, nameof(DeepLConnector), Shop, ShopSettings, true);
            }

            var target = Sprache.Find(_shopSettings.SpracheTarget);

            // The list is cleared again so that repeated OnCreate calls do not pile up entries.
            // German is added before the target checks, so it stays supported even when both
            // checks below return early.
            SupportedLanguages.Clear();
            SupportedLanguages.Add(Sprache.Deutsch);

            // An unknown target code leaves German as the only supported language; the warning is
            // the only sign of it.
            if (target == null)
            {
                Log.Warning($"Couldnt find sprache target ({_shopSettings.SpracheTarget})", Shop);
                return;
            }

            // A target that exists but is missing from the DeepL translator's own list is turned
            // away the same way.
            if (Addon.Translator.DeepL.SupportedLanguages.Contains(target) == false)
            {
                Log.Warning($@"sprache target ({target}) not supported by deepL", Shop);
                return;
            }

            SupportedLanguages.Add(target);
        }

        public override OrderBestätigung OrderBestätigungsMethode => OrderBestätigung.Immer;

        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // onSuccess runs before the Wawi delete, so the caller sees success even when that
            // delete fails; onError is never called.
            onSuccess(artikel.WawiId.ToString());
            Log.Info($@"Translated Artikel {artikel}, now delete WebshopAktivHaken from Wawi (AddArtikel)", Shop);

            // Any exception from the Wawi delete is logged as a warning and swallowed, so the
            // local record below is still marked and removed.
            try
            {
                DatabaseConnector.DoWithWawi(Unicorn, Shop, wawi =>
                {
                    TArtikelShop.DeleteArtikel(wawi, _shopSettings.ShopInsteadOfTrigger, artikel.WawiId);
                });
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            // Marks the article as successful under the key "DeepLArtikelHash", then deletes its
            // local Unicorn record.
            UArtikel.Success(Unicorn, Shop, artikel, "DeepLArtikelHash", 0, true, "DeepLConnector.AddArtikel()");
            UArtikel.Delete(Unicorn, Shop, artikel);
        }

        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Same steps and same failure handling as AddArtikel; only the text in the log and in
            // the Success call differs.
            onSuccess(artikel.WawiId.ToString());
            Log.Info($@"Translated Artikel {artikel}, now delete WebshopAktivHaken from Wawi (SetArtikel)", Shop);

            try
            {
                DatabaseConnector.DoWithWawi(Unicorn, Shop, wawi =>
                {
                    TArtikelShop.DeleteArtikel(wawi, _shopSettings.ShopInsteadOfTrigger, artikel.WawiId);
                });
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            UArtikel.Success(Unicorn, Shop, artikel, "DeepLArtikelHash", 0, true, "DeepLConnector.SetArtikel()");
            UArtikel.Delete(Unicorn, Shop, artikel);
        }

        public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // For variants, the Wawi delete still uses the parent article's WawiId. The success
            // mark and the delete below apply to the variant record through UVariant, with no hash
            // key.
            onSuccess(artikel.WawiId.ToString());
            Log.Info($@"Translated Artikel {artikel}, now delete WebshopAktivHaken from Wawi (AddVako)", Shop);

            try
            {
                DatabaseConnector.DoWithWawi(Unicorn, Shop, wawi =>
                {
                    TArtikelShop.DeleteArtikel(wawi, _shopSettings.ShopInsteadOfTrigger, artikel.WawiId);
                });
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            UVariant.Success(Unicorn, Shop, vako, 0);
            UVariant.Delete(Unicorn, Shop, vako);
        }

        public override void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Same steps as AddVako.
            onSuccess(artikel.WawiId.ToString());
            Log.Info($@"Translated Artikel {artikel}, now delete WebshopAktivHaken from Wawi (SetVako)", Shop);

            try
            {
                DatabaseConnector.DoWithWawi(Unicorn, Shop, wawi =>
                {
                    TArtikelShop.DeleteArtikel(wawi, _shopSettings.ShopInsteadOfTrigger, artikel.WawiId);
                });
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            UVariant.Success(Unicorn, Shop, vako, 0);
            UVariant.Delete(Unicorn, Shop, vako);
        }

        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Deleting runs the same steps as adding or updating. Nothing here tells a removal
            // apart from an add.
            onSuccess(artikel.WawiId.ToString());
            Log.Info($@"Translated Artikel {artikel}, now delete WebshopAktivHaken from Wawi (DeleteArtikel)", Shop);

            try
            {
                DatabaseConnector.DoWithWawi(Unicorn, Shop, wawi =>
                {
                    TArtikelShop.DeleteArtikel(wawi, _shopSettings.ShopInsteadOfTrigger, artikel.WawiId);
                });
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            UArtikel.Success(Unicorn, Shop, artikel, "DeepLArtikelHash", 0, true, "DeepLConnector.DeleteArtikel()");
            UArtikel.Delete(Unicorn, Shop, artikel);
        }

        public override void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Same steps as AddVako.
            onSuccess(artikel.WawiId.ToString());
            Log.Info($@"Translated Artikel {artikel}, now delete WebshopAktivHaken from Wawi (DeleteVako)", Shop);

            try
            {
                DatabaseConnector.DoWithWawi(Unicorn, Shop, wawi =>
                {
                    TArtikelShop.DeleteArtikel(wawi, _shopSettings.ShopInsteadOfTrigger, artikel.WawiId);
                });
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            UVariant.Success(Unicorn, Shop, vako, 0);
            UVariant.Delete(Unicorn, Shop, vako);
        }

        /// <summary>
        /// Reports success at once with a null VersandInfo and does no other work.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            // DeepLBestellung übergibt keine Bestellungen
            onSuccess(null);
        }

        public override void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // DeepLBestellung übergibt keine Bestellungen
            onSuccess(null);
        }

        public override void SetStorno(Common.Interface.Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // DeepLBestellung übergibt keine Bestellungen
            onSuccess(null);
        }

        /// <summary>
        /// Credentials are never checked; both overloads return true for any input, null included.
        /// </summary>
        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            return true;
        }

        public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
        {
            return true;
        }

        /// <summary>
        /// Each Assert method returns a new empty list, so this connector reports no base, article
        /// or category fields.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>();
        }

        public override List<Common.Enums.ArtikelFields> AssertArtikel()
        {
            return new List<Common.Enums.ArtikelFields>();
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }


    }
}
