using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Logging;
using Draderel.Common.Interface;

namespace Draderel.Marketplace.Dummy
{
    /// <summary>
    /// A dummy marketplace to test your implementation
    /// </summary>
    public class DummyConnector : MarketplaceConnector
    {
        #region Konstruktoren

        /// <summary>
        /// Registers under the name "DummyShop" and passes the article-image and variant-image
        /// features to the base constructor, declaring image support for this connector.
        /// </summary>
        public DummyConnector(UShop shop) : base(shop, "DummyShop", Features.ArtikelBilder, Features.VarianteBilder)
        {
        }

        #endregion
        #region Eventhandler

        public override void  OnCreate()
        {
            // Keeps the base setup; nothing connector-specific is added on creation.
            base.OnCreate();
           
        }

        #endregion

        #region MarketplaceConnector
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // The transaction entry interpolates Shop, the method name and the article, recording
            // which call reached which shop; the verbose entry repeats only the article.
            Log.Transaction($"{Shop}.{nameof(AddArtikel)}({artikel})");
            Log.Verbose("Added artikel {0}", artikel);
        }

        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(SetArtikel)}({artikel})");
            Log.Verbose("Set artikel {0}", artikel);
        }

        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(DeleteArtikel)}({artikel})");
            Log.Verbose("Deleted artikel {0}", artikel);
        }

        /// <summary>
        /// Vako operations receive the parent article as well, and both are logged together in the
        /// form "artikel::vako".
        /// </summary>
        public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(AddVako)}({artikel},{vako})");
            Log.Verbose("Added vako {0}::{1}", artikel, vako);
        }

        public override void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(SetVako)}({artikel},{vako})");
            Log.Verbose("Updated vako {0}::{1}", artikel, vako);
        }

        public override void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(DeleteVako)}({artikel},{vako})");
            Log.Verbose("Deleted vako {0}::{1}", artikel, vako);
        }
        /// <summary>
        /// Image operations follow the same pattern, logging the article and the image as
        /// "artikel::bild".
        /// </summary>
        public override void AddArtikelBild(Artikel artikel, ArtikelBild bild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(AddArtikelBild)}({artikel},{bild})");
            Log.Verbose("Added bild {0}::{1}", artikel, bild);
        }

        public override void SetArtikelBild(Artikel artikel, ArtikelBild bild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(SetArtikelBild)}({artikel},{bild})");
            Log.Verbose("Updated bild {0}::{1}", artikel, bild);
        }

        public override void DeleteArtikelBild(Artikel artikel, ArtikelBild bild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(DeleteArtikelBild)}({artikel},{bild})");
            Log.Verbose("Deleted bild {0}::{1}", artikel, bild);
        }
        
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(SetVersendet)}({info})");
            // Only the order taken from the info object goes into the verbose entry; a null info
            // prints as empty in the interpolated line above but throws a NullReferenceException
            // here.
            Log.Verbose("Set {0} versendet", info.Bestellung);
        }

        public override void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(SetStorno)}({info})");
            Log.Verbose("Set {0} storniert", info.Bestellung);
        }

        /// <summary>
        /// Builds a fresh empty list on every read, so callers receive no orders and changes to the
        /// returned list do not affect later reads.
        /// </summary>
        public override List<Bestellung> Bestellungen => new List<Bestellung>();

        /// <summary>
        /// Reports no base fields; like the other two assert methods, it returns a new empty list
        /// on each call.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>();
        }


        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }


        #endregion
    }
}
