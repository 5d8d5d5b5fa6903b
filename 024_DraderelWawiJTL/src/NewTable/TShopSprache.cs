/*
 * Maps the keyless tShopSprache table, which assigns languages to web shops, with nStandard
 * marking a shop's default language. GetSprachenByShop resolves a shop's rows through
 * TSpracheUsed.GetFromId and puts default languages first. SetSprachenToShop registers the
 * requested languages via TSpracheUsed.AddLanguage, or uses all known languages when none are
 * given or none could be added, and then inserts each missing shop/language pair.
 * DeleteAllSprachen removes every row for a shop.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TShopSprache : WawiTable
    {
        private enum Columns
        {
            WebShop = 0,
            Sprache,
            Standard
        }

        public TShopSprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tShopSprache";
        public override bool HasId => false;

        public int WebShop
        {
            get => GetValue<int>((int) Columns.WebShop);
            set => this[(int) Columns.WebShop] = value;
        }

        public int Sprache
        {
            get => GetValue<int>((int) Columns.Sprache);
            set => this[(int) Columns.Sprache] = value;
        }

        public bool Standard
        {
            get => DecodeIntBool((int) Columns.Standard);
            set => this[(int) Columns.Standard] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((byte) Columns.WebShop, "kWebShop");
            RegisterColumn((byte) Columns.Sprache, "kSprache");
            RegisterColumn((byte) Columns.Standard, "nStandard");
        }

        /// <summary>
        ///     Liest die Sprachen aus, die dem Webshop mit der WawiId <paramref name="wawiShopId" /> hinzugefügt sind.
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="wawiShopId"></param>
        /// <returns>
        ///     Gibt eine <see cref="List{T}" /> von Sprachen zurück, welche zurzeit für diesen Shop hinterlegt sind, leere
        ///     Liste bei Fehler.
        /// </returns>
        public static List<Sprache> GetSprachenByShop(DatabaseConnector wawi, long wawiShopId)
        {
            List<Sprache> retList = new List<Sprache>();
            try
            {
                List<TShopSprache> tShopSprachen = wawi.Select<TShopSprache>()
                    .Where(Columns.WebShop, wawiShopId)
                    .Execute();
                foreach (TShopSprache tShopSprache in tShopSprachen)
                {
                    // Rows whose language id does not resolve are skipped.
                    Sprache spr = TSpracheUsed.GetFromId(wawi, tShopSprache.Sprache);
                    if (spr == null)
                        continue;
                    // Default languages go to the front; for example, rows A, B (default) and C
                    // give B, A, C.
                    if (spr.Standard)
                        retList.Insert(0, spr);
                    else
                        retList.Add(spr);
                }
            }
            catch (Exception ex)
            {
                // A failure partway through the loop returns the languages collected up to that
                // point.
                Log.Warning(ex);
            }

            return retList;
        }

        public static void SetSprachenToShop(DatabaseConnector wawi, TShop tShop, List<Sprache> supportedLanguages = null)
        {
            if (wawi == null)
                throw new ArgumentNullException(nameof(wawi));

            if (tShop == null)
                throw new ArgumentNullException(nameof(tShop));

            // success is set once at least one requested language was added; standardSet records
            // that a default row was inserted or found during this call.
            bool success = false;
            bool standardSet = false;

            List<TSpracheUsed> available = TSpracheUsed.GetAll(wawi);
            if (supportedLanguages != null && supportedLanguages.Count > 0)
            {
                // With explicit languages, the full list is discarded and replaced by only those
                // that AddLanguage returns.
                available.Clear();
                foreach (Sprache sup in supportedLanguages)
                {
                    TSpracheUsed tSpracheUsed = TSpracheUsed.AddLanguage(wawi, sup);
                    if (tSpracheUsed == null)
                        continue;

                    available.Add(tSpracheUsed);
                    success = true;
                }

                // If none of the requested languages could be added, all known languages are used
                // again, with success still false.
                if (available.Count == 0)
                    available = TSpracheUsed.GetAll(wawi);
            }

            foreach (TSpracheUsed tSpracheUsed in available)
            {
                try
                {
                    // Languages whose ISO code is not in the requested list are skipped; if this
                    // check throws, the error is logged and the language is processed anyway.
                    if (supportedLanguages != null && supportedLanguages.Count > 0 &&
                        !supportedLanguages.Exists(supLang => supLang.Iso == tSpracheUsed.ISO))
                        continue;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                try
                {
                    TShopSprache tShopSprache = wawi.Select<TShopSprache>()
                        .Where(Columns.WebShop, Convert.ToInt32(tShop.Id))
                        .Where(Columns.Sprache, Convert.ToInt32(tSpracheUsed.Id))
                        .ExecuteFirst();

                    // Only missing pairs are inserted; existing rows keep their Standard value.
                    if (tShopSprache == null)
                    {
                        tShopSprache = new TShopSprache
                        {
                            WebShop = Convert.ToInt32(tShop.Id),
                            Sprache = Convert.ToInt32(tSpracheUsed.Id),
                            Standard = tSpracheUsed.Standard
                        };

                        // When requested languages were added, the first inserted row is forced to
                        // default unless an existing default was already met. For example,
                        // requesting de and en for a shop with no rows makes de the default, while
                        // en takes its own Standard value.
                        if (!standardSet && success)
                        {
                            tShopSprache.Standard = true;
                            standardSet = true;
                        }

                        wawi.Insert(tShopSprache);
                    }
                    else
                    {
                        // An existing default row counts only when success is true, so later
                        // inserts are not forced to default.
                        if (tShopSprache.Standard && success)
                            standardSet = true;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
        }

        public static void DeleteAllSprachen(DatabaseConnector wawi, TShop tShop)
        {
            // Errors are handled by DoCatched at verbose log level instead of being thrown.
            ExceptionUtils.DoCatched(() =>
            {
                wawi.Delete<TShopSprache>()
                    .Where(Columns.WebShop, tShop.Id)
                    .Execute();
            }, false, Log.LogLevel.Verbose);
        }
    }
}
