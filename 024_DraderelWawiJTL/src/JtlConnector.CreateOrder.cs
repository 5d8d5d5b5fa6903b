/*
 * Turns one marketplace order (Bestellung) into an order in the wawi database and records the
 * outcome in the unicorn database. The steps run in a fixed order: find or create the customer,
 * store masked bank or card data, choose the order numbers, build the TAuftrag with shipping, tax,
 * currency and delivery fields, insert it, then add the shipping and billing addresses, the
 * article positions, coupon and shipping positions, payments and payment info. Every successful
 * insert writes its key into one shared map. When a later step fails, that map goes to RollUp, the
 * error goes to onError, and the method returns. A final re-read by shop id removes duplicates
 * left by parallel runs, and the article positions are then written back to unicorn before
 * onSucces is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Draderel.Common;
using Draderel.Utils;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Workflow;

// ReSharper disable StringLiteralTypo
// ReSharper disable IdentifierTypo

namespace Draderel.Wawi.JTL
{
    using Draderel.Wawi.JTL.Procedures;
    using Draderel.Wawi.CYLATRO.NewTable;
    using TAdresse = Draderel.Wawi.JTL.NewTable.TAdresse;
    using TFirma = Draderel.Wawi.JTL.NewTable.TFirma;
    using TInetzahlungsinfo = Draderel.Wawi.JTL.NewTable.TInetzahlungsinfo;
    using TKontodaten = Draderel.Wawi.JTL.NewTable.TKontodaten;
    using TKunde = Draderel.Wawi.JTL.NewTable.TKunde;
    using TKundenGruppe = Draderel.Wawi.JTL.NewTable.TKundenGruppe;
    using TLaufendeNummern = Draderel.Wawi.JTL.NewTable.TLaufendeNummern;
    using TShop = Draderel.Wawi.JTL.NewTable.TShop;
    using TSpracheUsed = Draderel.Wawi.JTL.NewTable.TSpracheUsed;
    using TSteuerklasse = Draderel.Wawi.JTL.NewTable.TSteuerklasse;
    using TSteuersatz = Draderel.Wawi.JTL.NewTable.TSteuersatz;
    using TVersandart = Draderel.Wawi.JTL.NewTable.TVersandart;

    public partial class JtlConnector
    {
        /// <summary>
        /// The result reaches callers only through the callbacks. Every early return calls onError
        /// first, and only a complete run reaches onSucces. Exceptions raised outside the guarded
        /// blocks, such as the unknown debitor method below or the ShopSettings.Load call, leave
        /// the method without calling either callback. The passed settings control payment transfer
        /// and the customer workflow. The shopSettings loaded below for the Shop property control
        /// numbering, addresses, taxes and the order workflows. The parameter shop and the property
        /// Shop are both used, for different calls.
        /// </summary>
        private void CreateBestellung(DatabaseConnector wawi, DatabaseConnector unicorn, Bestellung bestellung, TZahlungsart tZahlungsart, string licence, string haendlerPlz, Land haendlerLand, UShop shop, string zahlungsartOriginal, ShopSettings settings, Sprache sprache, Action<Bestellung> onSucces, Action<List<ItemError>> onError, DateTime? oldestDate = null)
        {
            // Maps a table key to the id that was inserted for it, so that RollUp can undo what
            // this run created. A key that is written twice keeps only the last id. That happens
            // with TZahlung when several payments are booked, with the coupon key when there are
            // several coupons, and with TAdresse.Rechnungsadresse when both billing address
            // lookups insert a row.
            var rollupDic = new Dictionary<string, long>();

            // Without a caller-supplied bound, a fixed early timestamp is used. It is only passed
            // on to the GetAllByShopId lookups at the end of the method, which search for the
            // orders this run may have duplicated.
            if (!oldestDate.HasValue)
            {
                oldestDate = new DateTime(2001, 1, 1, 0, 0, 1);
            }

            // Captured once, before any payment data is touched. It is true only when payment
            // transfer is enabled in the passed settings and at least one of the three paid
            // indicators is set. Both the full-amount payment row and the SetPaid call near the
            // end depend on it.
            var needToMarkOrderAsPayed = settings.ZahlungUebernehmen && (bestellung.BestellStatus == Common.Enums.Status.Paid || bestellung.Bezahlt || bestellung.Paid);
            var gesamtkosten = bestellung.Gesamtkosten;

            // When the shop sent no positive total, one is rebuilt from the positions. Each line
            // counts price times quantity, with a quantity of zero or less counted as 1, and lines
            // under one cent are skipped. Shipping is added only from one cent upward. Example:
            // 9.99 × 2 plus 5.00 × 0 plus 4.90 shipping gives 19.98 + 5.00 + 4.90 = 29.88. A
            // rebuilt total of zero stays unwritten, so Gesamtkosten keeps its original value.
            if (gesamtkosten <= 0)
            {
                foreach (var artikel in bestellung.Artikel)
                {
                    var tmpKosten = artikel.Preis * (artikel.Menge > 0 ? artikel.Menge : 1);
                    if (tmpKosten >= 0.01M)
                    {
                        gesamtkosten += tmpKosten;
                    }
                }

                if (bestellung.Versandkosten >= 0.01M)
                {
                    gesamtkosten += bestellung.Versandkosten;
                }

                if (gesamtkosten > 0)
                {
                    bestellung.Gesamtkosten = gesamtkosten;
                }
            }

            // This is a fresh load for the Shop property. It is a different object from the
            // settings parameter, and from here on most decisions read shopSettings.
            var shopSettings = ShopSettings.Load(unicorn, Shop);

            // Together these two flags pick one of four numbering variants further down:
            // marketplace id as the order number or a Wawi number range, each with or without the
            // marketplace key appended.
            var useMarketplaceOrderId = shopSettings.UseMarketplaceOrderId;
            var useMarketplaceOrderIdStrategy = shopSettings.UseMarketplaceOrderIdStrategy == ShopSettings.UseMarketplaceOrderIdStrategyEnum.Replace;
            var benutzer = TBenutzer.GetOrCreateUnicornBenutzer(unicorn, shop);
            if (benutzer == null || benutzer.Id <= 0)
            {
                benutzer = new TBenutzer { Id = 1 }; // Admin
            }

            // Several older marketplace names are mapped onto their current keys, and a manually
            // set marketplace replaces any of them. The result becomes the new customer's Herkunft
            // and can be appended to the order number. The duplicate lookups at the end use the
            // raw Marketplace.ToString() instead, not this normalised key.
            var marketplaceKey = bestellung.Shop.Marketplace.ToString();
            if (marketplaceKey.Equals("MeinPaket"))
            {
                marketplaceKey = "Allyouneed";
            }
            if (marketplaceKey.Equals("Tradoria"))
            {
                marketplaceKey = "Rakuten";
            }
            if (marketplaceKey.Equals("Hitmeister") || marketplaceKey.Equals("Real"))
            {
                marketplaceKey = "Kaufland";
            }
            if (bestellung.ManuellerMarktplatz.HasContent())
            {
                marketplaceKey = bestellung.ManuellerMarktplatz;
            }

            // The Wawi company id is used for the order number range, the tax zone and the company
            // VAT id lookups.
            var wawiFirma = (int)shopSettings.JtlAccess.Company;
            var kunde = bestellung.Kunde;
            var adresse = kunde.Adresse;
            // Kunde laden
            TKunde tKunde = null;

            // Existing customers are matched only by email address. If an id is found but GetById
            // returns null, the code falls through and creates a new customer, just as it does
            // when no id is found.
            var kundenId = TAdresse.GetKundeByEmail(wawi, kunde.Email);
            if (kundenId.HasValue)
            {
                tKunde = TKunde.GetById(wawi, kundenId.Value);
            }

            // Kunde neu anlegen?
            if (tKunde == null)
            {
                // The new-customer group from the shop settings is used only when it is positive
                // and exists in Wawi. In all other cases the Wawi standard group is used.
                TKundenGruppe tKundenGruppe = null;
                var kundenGruppeIdShopEinstellung = shopSettings.NeukundenKundengruppe;
                if (kundenGruppeIdShopEinstellung > 0)
                {
                    tKundenGruppe = TKundenGruppe.GetById(wawi, kundenGruppeIdShopEinstellung);
                }
                if (tKundenGruppe == null)
                {
                    tKundenGruppe = TKundenGruppe.GetStandard(wawi);
                }

                // The language comes from the lowercased three-letter code of the customer's
                // country, for example "AUT" becomes "aut". If that code is unknown the Wawi
                // standard language is used, and if no standard is defined either, id 1 is used. A
                // missing address or country gives an empty code and so reaches the fallbacks.
                var sprachIso = adresse?.Land?.Iso3?.ToLower() ?? "";
                var sprachIdFromIso = TSpracheUsed.GetIdByIso(wawi, sprachIso);
                var sprachId = sprachIdFromIso ?? TSpracheUsed.GetIdStandard(wawi) ?? 1;

                // The marketplace customer number is taken only when it exists and
                // UseMarketplaceCustomerId is enabled. Otherwise a number is drawn from the Wawi
                // range for the user. Either way the number is cut to 30 characters.
                var kundennummerFormatiert = kunde.Kundennummer != null && shopSettings.UseMarketplaceCustomerId ? kunde.Kundennummer : GetKundenummer(wawi, benutzer);
                kundennummerFormatiert = kundennummerFormatiert.Cut(30);

                // The debitor number stays 0 unless debitors are active. A number already on the
                // customer wins. Otherwise method 0 takes the next free Wawi number, and any other
                // method uses a collective account.
                var debitorNummer = 0;
                if (shopSettings.DebitorActive)
                {
                    if (kunde.Debitorennummer > 0)
                    {
                        debitorNummer = kunde.Debitorennummer;
                    }
                    else
                    {
                        if (shopSettings.DebitorMethod == 0)
                        {
                            // The next free number is clamped to the range 1 to 999999999 before
                            // Convert.ToInt32. For example, a result of 0 becomes 1, and
                            // 1200000000 becomes 999999999.
                            var lastKundennummer = TKunde.GetNextFreeDebitorennr(wawi);
                            if (lastKundennummer == 0)
                            {
                                lastKundennummer = 1;
                            }
                            if (lastKundennummer > 999999999)
                            {
                                lastKundennummer = 999999999;
                            }
                            debitorNummer = Convert.ToInt32(lastKundennummer);
                        }
                        else
                        {
                            // This chooses the collective account. Case 0 uses a fixed account,
                            // case 1 maps the original payment method name through a lookup table,
                            // and case 2 derives the number from the customer when a surname
                            // exists. Cases 0 and 1 parse the configured string through
                            // TextUtils.CatchParseErrors. Any other method value throws before
                            // anything has been inserted, so there is nothing to roll back.
                            var method = shopSettings.DebitorSammelkontenMethod;
                            switch (method)
                            {
                                case 0:
                                    if (shopSettings.DebitorFestesSammelkonto.HasContent())
                                    {
                                        debitorNummer = TextUtils.CatchParseErrors(shopSettings.DebitorFestesSammelkonto, int.Parse);
                                    }
                                    break;

                                case 1:
                                    if (zahlungsartOriginal.HasContent() && shopSettings.DebitorSammelkontenZahlungsarten.TryGetValue(zahlungsartOriginal, out var debitorenNummerAsString))
                                    {
                                        debitorNummer = TextUtils.CatchParseErrors(debitorenNummerAsString, int.Parse);
                                    }
                                    break;

                                case 2:
                                    if (kunde.Nachname.HasContent())
                                    {
                                        debitorNummer = kunde.GetDebitorenNummer(shopSettings);
                                    }

                                    break;

                                default:
                                    throw new IndexOutOfRangeException("shopSettings.DebitorSammelkontenMethod");
                            }
                        }
                    }
                }

                // The new customer record is built from the marketplace customer and its main
                // address. The country falls back to "Deutschland" / "DE". Semicolons in the
                // address note become commas, as the order note does later. A missing birthday is
                // written as the zero date string. The Ebay name uses the username, then the
                // customer number, then an empty string.
                tKunde = new TKunde
                {
                    KundenNr = kundennummerFormatiert,
                    InetKunde = 0,
                    KundenKategorie = 0,
                    Firma = kunde.Firma,
                    Zusatz = kunde.FirmenZusatz,
                    Titel = kunde.Titel,
                    USTID = kunde.UStId,
                    Anrede = kunde.Anrede.WithFallbackStringEmpty(false),
                    Vorname = kunde.Vorname,
                    Name = kunde.Nachname,
                    ZHaenden = kunde.Zhd,
                    Tel = kunde.Telefon,
                    Mobil = kunde.Mobil,
                    Fax = kunde.Fax,
                    EMail = kunde.Email,
                    Strasse = adresse.StrHr,
                    PLZ = adresse.PLZ,
                    Ort = adresse.Ort,
                    Bundesland = adresse.Bundesland,
                    Land = adresse.Land?.Deutsch ?? "Deutschland",
                    ISO = adresse.Land?.Iso2 ?? "DE",
                    AdressZusatz = adresse.Anmerkung?.Replace(";", ","),
                    Sperre = "N",
                    Geburtstag = kunde.Geburtstag.WithFallback("00.00.0000", false),
                    Buyer = 0,
                    Kreditlimit = 0,
                    Debitorennr = debitorNummer,
                    Zahlungsart = 0,
                    Newsletter = "N",
                    Rabatt = 0.0M,
                    Erstellt = DateTime.Now,
                    Zahlungsziel = 0,
                    KundenGruppe = Convert.ToInt32(tKundenGruppe?.Id ?? 0L),
                    Sprache = Convert.ToInt32(sprachId),

                    Mahnstopp = 0,
                    Mahnrhytmus = 0,

                    Herkunft = marketplaceKey,
                    EbayName = kunde.Benutzername ?? kunde.Kundennummer ?? String.Empty,
                    FirmaId = wawiFirma,
                };

                // A customer counts as inserted only if Wawi returned a positive key. A zero or
                // negative id is turned into an exception so that the same rollback path runs. At
                // this point rollupDic is still empty, so RollUp gets nothing created by this run.
                try
                {
                    Wawi.KundeInsert(wawi, tKunde);

                    if (tKunde.Id <= 0)
                    {
                        throw new Exception("invalid primary key");
                    }

                    // Recording the key is wrapped so that a failure there cannot abort the order.
                    // Later steps that fail can then still undo the customer.
                    ExceptionUtils.DoCatched(() => { rollupDic["TKunde"] = tKunde.Id; });

                    // The new Wawi id is stored on the marketplace customer object, which travels
                    // with the bestellung into the later saves.
                    kunde.WawiId = tKunde.Id;
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");
                    Log.Warning(e, Shop);

                    RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TKunde");
                    onError(new ItemError("Error occured on TKunde", true).ToList());
                    return;
                }

                // The customer-created workflow runs only when the workflow assembly file exists.
                // It is controlled by the passed settings, not shopSettings. Failures are only
                // logged and do not roll back the customer.
                if (settings.UseJTLWorkflow)
                {
                    try
                    {
                        if (File.Exists(settings.JTLWorkflowAssemblyPath))
                        {
                            new JTLWorkflow(wawi, unicorn, Shop, settings).Kunde(kunde, JTLWorkflow.KundeEvent.KundeErstellt);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, Shop);
                    }
                }

                // The customer log entry receives a minimal Kunde that carries only the Wawi
                // customer number.
                TLog.CustomerAdded(wawi, Shop, new Kunde { Kundennummer = tKunde.KundenNr });
            }
            else
            {
                // For an existing customer only the VAT id is updated. The update happens only
                // when the order carries a VAT id and at least one billing address of that
                // customer holds a different, non-empty one. For example, stored "A1" against
                // incoming "B2" triggers the update. A billing address without a VAT id does not.
                // Errors here are logged and the order continues.
                Log.ReleaseVerbose("Kunde {0} already exists in wawi", kunde.Firma.WithFallback(kunde.Nachname, false));

                // Update Kunde
                if (kunde.UStId.HasContent())
                {
                    try
                    {
                        if (TAdresse.GetByKundeId(wawi, tKunde.Id, AdresseTyp.Rechnungsadresse).Any(x => x != null && x.UstId.HasContent() && !x.UstId.Trim().Equals(kunde.UStId.Trim())))
                        {
                            tKunde.USTID = kunde.UStId;
                            Wawi.KundeUpdate(wawi, tKunde, (int)(benutzer?.Id ?? 1L));
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Warning occured, no rollup needet");
                        Log.Warning(e, Shop);
                    }
                }
            }

            // TKontodaten
            var zahlungsdaten = bestellung.ZahlungDaten;
            // Bank or card data is processed only for direct debit, credit card, or bank transfer
            // with different bank details.
            if (zahlungsdaten != null && (bestellung.ZahlungsartIstLastschrift || bestellung.ZahlungsartIstKreditkarte || bestellung.ZahlungsartIstÜberweisungMitAnderenBankdaten))
            {
                // Prevent storage of transactiondata
                try
                {
                    // The card number on the order's own payment object is overwritten, so the
                    // later TInetzahlungsinfo row also receives the masked value. Numbers of 8 or
                    // more characters keep their last five. A 16-digit number becomes 11 asterisks
                    // followed by its last five digits. Shorter numbers become "****".
                    if (zahlungsdaten.Kartennummer.HasContent())
                    {
                        var strLen = zahlungsdaten.Kartennummer.Length;
                        if (strLen >= 8)
                        {
                            zahlungsdaten.Kartennummer = new string('*', strLen - 5) + zahlungsdaten.Kartennummer.Substring(strLen - 5);
                        }
                        else
                        {
                            zahlungsdaten.Kartennummer = "****";
                        }
                    }

                    // The CVV is replaced by a fixed mask whenever one is present.
                    if (zahlungsdaten.CVV.HasContent())
                    {
                        zahlungsdaten.CVV = "***";
                    }
                }
                catch (Exception e)
                {
                    // If masking throws, both fields fall back to the fixed masks, so no unmasked
                    // value is written afterwards.
                    zahlungsdaten.Kartennummer = "****";
                    zahlungsdaten.CVV = "***";
                    Log.Wtf("Error occured on 5.5");
                    Log.Warning(e);
                }

                // An account record is reused only if all eleven columns match, including the
                // already masked card number and CVV. Any difference, such as a new expiry date,
                // leads to a new row.
                var tKontoDaten = wawi
                   .Select<TKontodaten>()
                   .Where(TKontodaten.Columns.Kunde, tKunde.Id)
                   .Where(TKontodaten.Columns.BankName, zahlungsdaten.Bank)
                   .Where(TKontodaten.Columns.BLZ, zahlungsdaten.Blz)
                   .Where(TKontodaten.Columns.KontoNr, zahlungsdaten.KontoNummer)
                   .Where(TKontodaten.Columns.Inhaber, zahlungsdaten.Inhaber)
                   .Where(TKontodaten.Columns.KartenNr, zahlungsdaten.Kartennummer)
                   .Where(TKontodaten.Columns.Gueltigkeit, zahlungsdaten.Gueltigkeit)
                   .Where(TKontodaten.Columns.CVV, zahlungsdaten.CVV)
                   .Where(TKontodaten.Columns.KartenTyp, zahlungsdaten.KartenTyp)
                   .Where(TKontodaten.Columns.IBAN, zahlungsdaten.IBAN)
                   .Where(TKontodaten.Columns.BIC, zahlungsdaten.BIC)
                   .ExecuteFirst();

                if (tKontoDaten == null)
                {
                    tKontoDaten = new TKontodaten
                    {
                        Kunde = (int) tKunde.Id,
                        BankName = zahlungsdaten.Bank,
                        BLZ = zahlungsdaten.Blz,
                        KontoNr = zahlungsdaten.KontoNummer,
                        Inhaber = zahlungsdaten.Inhaber,
                        KartenNr = zahlungsdaten.Kartennummer,
                        Gueltigkeit = zahlungsdaten.Gueltigkeit,
                        CVV = zahlungsdaten.CVV,
                        KartenTyp = zahlungsdaten.KartenTyp,
                        IBAN = zahlungsdaten.IBAN,
                        BIC = zahlungsdaten.BIC
                    };

                    try
                    {
                        // The first account stored for a customer becomes the standard one, with
                        // Standard = 1. Any later account gets 0. If the lookup itself fails, 0 is
                        // used so that no second standard account can appear.
                        var kontoDatenMitStandardFlag = wawi
                            .Select<TKontodaten>()
                            .Where(TKontodaten.Columns.Kunde, tKunde.Id)
                            .Where(TKontodaten.Columns.Standard, 1) // 1 = Standardmäßig die erste Lastschrift abbuchen.
                            .ExecuteFirst();
                        if (kontoDatenMitStandardFlag == null)
                        {
                            tKontoDaten.Standard = 1;
                        }
                        else
                        {
                            tKontoDaten.Standard = 0;
                        }
                    }
                    catch (Exception)
                    {
                        tKontoDaten.Standard = 0;
                    }

                    try
                    {
                        // The account row id is recorded for rollback. If the insert fails, the
                        // customer created above, if any, is rolled back with it.
                        wawi.Insert(tKontoDaten);

                        ExceptionUtils.DoCatched(() => { rollupDic["TKontodaten"] = tKontoDaten.Id; });
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Error occured, rollup order, try again on next order sync");
                        Log.Warning(e, Shop);

                        RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TKontodaten");
                        onError(new ItemError("Error occured on TKontodaten", true).ToList());
                        return;
                    }
                }
            }

            // Both addresses are read here. Missing parts are filled in place later, and the tax
            // step can also assign them on the bestellung.
            var rechnungsAnschrift = bestellung.Rechnungsanschrift;
            var versandAnschrift = bestellung.Lieferanschrift;

            // Language precedence: the order's own language, then the passed language, then the
            // shop language or the Wawi standard. A candidate without a Wawi id (0) is replaced by
            // the standard.
            if (bestellung.Sprache != null)
            {
                sprache = bestellung.Sprache;
            }
            if (sprache == null)
            {
                sprache = shopSettings.Language ?? TSpracheUsed.GetStandard(wawi);
                if (sprache.WawiId == 0L)
                {
                    sprache = TSpracheUsed.GetStandard(wawi);
                }
            }

            var orderno = string.Empty;
            // The marketplace order number is preferred over the shop id as the identifier.
            var bestellIdent = bestellung.ShopId;
            if (bestellung.Bestellnummer.HasContent())
            {
                bestellIdent = bestellung.Bestellnummer;
            }
            string externalOrderId;
            // With marketplace ids, both the external id and the order number come from the
            // marketplace, and the Replace strategy appends the key only to the order number. For
            // example, identifier "A-100" with key "M" gives order number "A-100 M". Without
            // marketplace ids, the strategy appends the key to the external id instead, and the
            // order number comes from the Wawi range.
            if (useMarketplaceOrderId)
            {
                externalOrderId = bestellIdent;

                if (useMarketplaceOrderIdStrategy)
                {
                    orderno = bestellIdent + " " + marketplaceKey;
                }
                else
                {
                    orderno = bestellIdent;
                }
            }
            else
            {
                if (useMarketplaceOrderIdStrategy)
                {
                    externalOrderId = bestellIdent + " " + marketplaceKey;
                }
                else
                {
                    externalOrderId = bestellIdent;
                }

                // The Wawi procedure is asked first. If it returns nothing, the running-number row
                // for "Auftrag" is read directly, using the user's company when the lookup by
                // company id throws. The row is composed as prefix, number, suffix and then
                // incremented: prefix "AU" and number 1500 give "AU1500", and 1501 is written
                // back. With no row, orderno stays empty.
                orderno = Wawi.GetNextNummer(wawi, "Auftrag", wawiFirma);
                if (orderno.IsNullOrEmpty())
                {
                    TLaufendeNummern laufendeNummer;
                    try
                    {
                        laufendeNummer = TLaufendeNummern.GetByNameFirmaOr0(wawi, "Auftrag", wawiFirma);
                    }
                    catch
                    {
                        laufendeNummer = TLaufendeNummern.GetByNameFirmaOr0(wawi, "Auftrag", benutzer.Firma);
                    }

                    if (laufendeNummer != null)
                    {
                        orderno = laufendeNummer.Prefix + laufendeNummer.Nummer + laufendeNummer.Suffix;
                        laufendeNummer.Nummer++;
                        wawi.Update(laufendeNummer).Execute();
                    }
                }
            }

            // Weights are loaded into each article before the shipping method is chosen, which
            // receives the whole bestellung.
            if (bestellung.Artikel.Count > 0)
            {
                bestellung.Artikel.ForEach(x => LoadArtikelWeights(wawi, Shop, x, shopSettings));
            }

            var tVersandart = TVersandart.GetDefaultShipping(wawi, bestellung, shopSettings, unicorn, shop);

            // The configured "order as shop" id is used only if that shop exists in Wawi.
            // Otherwise the setting is reset to 0 and saved back to unicorn, and orderedShopNumber
            // stays 0. Errors leave it at 0 too.
            var orderedShopNumber = 0;
            try
            {
                var tShop = TShop.GetById(wawi, shopSettings.OrderAsShop);
                if (tShop != null)
                {
                    orderedShopNumber = Convert.ToInt32(shopSettings.OrderAsShop);
                }
                else
                {
                    shopSettings.OrderAsShop = 0;
                    ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicorn, "JTLConnector", shop, shopSettings));
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            // This picks the company VAT id that goes onto the order. The lookup uses the
            // destination country: the delivery address, then the billing address, then "DE".
            // Orders dated after the cut-off parsed here use the OSS-conform lookup, the others
            // the earlier one. A missing order date compares false and takes the earlier lookup.
            TFirmaUstIdNr tFirmaUstIdNrWawi = null;
            TFirma tFirmaWawi = null;
            if (wawiFirma > 0)
            {
                try
                {
                    tFirmaWawi = TFirma.GetById(wawi, wawiFirma);
                    if (tFirmaWawi != null)
                    {
                        try
                        {
                            var versandLand = bestellung.Lieferanschrift.Adresse?.Land?.Iso2 ?? rechnungsAnschrift?.Adresse?.Land?.Iso2 ?? "DE";

                            if (bestellung.Bestelldatum > DateTime.ParseExact("2021-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
                            {
                                tFirmaUstIdNrWawi = TFirmaUstIdNr.GetOssKonform(wawi, wawiFirma, Shop, versandLand);
                            }
                            else
                            {
                                tFirmaUstIdNrWawi = TFirmaUstIdNr.GetBeforeOSS(wawi, wawiFirma, versandLand);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, Shop);
                        }

                        // With no country-specific VAT id, the company's own country is used
                        // instead. That country comes from its ISO field, or from resolving its
                        // country name, and otherwise is "DE".
                        if (tFirmaUstIdNrWawi == null)
                        {
                            var landIso = "DE";
                            if (tFirmaWawi.LandISO.HasContent())
                            {
                                landIso = tFirmaWawi.LandISO;
                            }
                            else
                            {
                                var landObject = Land.GetLand(tFirmaWawi.Land);
                                if (landObject != null)
                                {
                                    landIso = landObject.Iso2;
                                }
                            }

                            tFirmaUstIdNrWawi = TFirmaUstIdNr.GetByFirmaLandIso(wawi, tFirmaWawi.Id, landIso);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }
            }

            // The Wawi option "Zusatzgewicht" is a string. Without a dot it is read as an integer,
            // so "2" gives 2, and a failed parse leaves 0. With a dot it is read as a decimal with
            // the invariant culture, and then with en-us: "1.5" gives 1.5.
            var additionalWeight = 0M;
            var addWeightWawiValue = TOptions.GetValue(wawi, "Zusatzgewicht");
            if (!String.IsNullOrWhiteSpace(addWeightWawiValue))
            {
                if (!addWeightWawiValue.Contains("."))
                {
                    var additionalWeightInt = 0;
                    Int32.TryParse(addWeightWawiValue, NumberStyles.Any, CultureInfo.InvariantCulture, out additionalWeightInt);
                    additionalWeight = additionalWeightInt;
                }
                else
                {
                    if (!Decimal.TryParse(addWeightWawiValue, NumberStyles.Any, CultureInfo.InvariantCulture, out additionalWeight))
                    {
                        Decimal.TryParse(addWeightWawiValue, NumberStyles.Any, new CultureInfo("en-us"), out additionalWeight);
                    }
                }
            }


            TAuftragAdresse tAuftragLieferAdresse;
            TAuftragAdresse tAuftragRechnungsAdresse;
            // The configured order colour is loaded or created as a Wawi colour tag. Its id goes
            // into Farbe.
            var farbeTag = TBestellungColor.GetOrCreateColog(wawi, shopSettings.OrderColor, Shop);
            var anmerkung = bestellung.Anmerkung;
            anmerkung = anmerkung?.Replace(";", ",");

            // The order language is matched to an existing Wawi language. If none exists it is
            // added to Wawi. If adding yields no id, the standard language id, or 1, is used.
            // Failures are logged and the language stays as it is.
            if (sprache != null)
            {
                try
                {
                    var sprachisoFromWawi = TSpracheUsed.GetByIso(wawi, sprache);
                    if (sprachisoFromWawi != null)
                    {
                        sprache = sprachisoFromWawi;
                    }
                    else
                    {
                        var sprachUsed = TSpracheUsed.AddLanguage(wawi, sprache);
                        if (sprachUsed != null && sprachUsed.Id > 0)
                        {
                            sprache.WawiId = sprachUsed.Id;
                        }
                        else
                        {
                            var sprachStandardId = TSpracheUsed.GetIdStandard(wawi) ?? 1;
                            sprache.WawiId = sprachStandardId;
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }
            }
            else
            {
                var sprachStandardId = TSpracheUsed.GetIdStandard(wawi) ?? 1;
                sprache.WawiId = sprachStandardId;
            }

            // A payment term missing from the order is taken from the first matching
            // payment-method setting, and only when the payment method is known.
            var paymentSettings = bestellung.ZahlungszielTage <= 0 && bestellung.Zahlungsart != Zahlungsart.Unbekannt ? settings.ZahlungsartEinstellungen.FirstOrDefault(x => x.Zahlungsart == bestellung.Zahlungsart) : null;
            if (paymentSettings != null)
            {
                bestellung.ZahlungszielTage = paymentSettings.Zahlungsziel;
            }

            // The customer's own term beats the order's. For example, a customer term of 14 and an
            // order term of 30 give 14, and no term on either side gives 0.
            int zahlungszielTage = tKunde.Zahlungsziel > 0 ? tKunde.Zahlungsziel : bestellung.ZahlungszielTage > 0 ? bestellung.ZahlungszielTage : 0;

            // The order username uses the same fallback chain as the customer's Ebay name.
            var username = kunde?.Benutzername ?? kunde?.Kundennummer ?? string.Empty;

            // ISO
            var versandlandISO = "DE";
            if (tFirmaUstIdNrWawi != null && tFirmaUstIdNrWawi.LandISO.HasContent())
            {
                versandlandISO = tFirmaUstIdNrWawi.LandISO;
            }
            else if (tFirmaWawi != null && tFirmaWawi.LandISO.HasContent())
            {
                versandlandISO = tFirmaWawi.LandISO;
            }

            // The currency factor starts at 1. It changes only if a foreign currency is detected
            // below, and it is passed to every article position.
            var factor = 1.0M;

            // Status / Vorgangstatus
            var vorgangStatus = string.Empty;
            var vorgangStatusId = 0L;

            // Unpaid orders get the "not released" process status, created if needed. The same
            // condition sets Pending to 1 on the order.
            if (bestellung.BestellStatus == Common.Enums.Status.NotPaid)
            {
                vorgangStatusId = TVorgangstatus.GetOrCreateId(wawi, NichtFreigegeben);
                vorgangStatus = NichtFreigegeben;
            }

            var historyFirms = TFirmaHistory.GetÓldestFirmaHistoryForThisCompany(wawi, wawiFirma);

            // The order record. Faktor starts at 1 and is replaced by the currency rate below.
            // Steuereinstellung starts as not tax-exempt and is changed after the positions if the
            // dominant rate has no VAT. The delivery priority is clamped to −5..5, so 9 becomes 5
            // and −7 becomes −5. The reservation flag is set to 1.
            var tAuftrag = new TAuftrag
            {
                VorgangStatus = (int)vorgangStatusId, // NichtFreigegeben
                ExterneAuftragsnummer = externalOrderId,
                AuftragsNr = orderno,
                Type = 1,
                ZahlungszielTage = zahlungszielTage,
                VersandArt = (int)(tVersandart?.Id ?? 0L), // kVersandArt
                Shopauftrag = 0,
                Beschreibung = 0,
                Inet = "N",
                Shop = orderedShopNumber, // kShop
                Skonto = 0.0M,
                SkontoTage = 0,
                Farbe = Convert.ToInt32(farbeTag),
                Storno = 0,
                Steuereinstellung = UStFrei.NichtUstFrei,
                HatUpload = 0,
                ZusatzGewicht = additionalWeight,
                Waehrung = MapWaehrung(bestellung.Waehrung),
                Zahlungsart = (int)tZahlungsart.Id,
                Erstellt = bestellung.Bestelldatum,
                Platform = PlatformDraderel,
                FirmaHistory = Convert.ToInt32(historyFirms),
                Benutzer = (int)benutzer.Id,
                Kunde = (int) tKunde.Id,
                Sprache = (int)(sprache?.WawiId ?? 1L),
                Faktor = 1.0M,
                KomplettAusgeliefert = false,

                EbayUsername = username,

                VersandlandISO = versandlandISO,

                VersandlandBundeslandKuerzel = null, // kein Eintrag, Null nicht zulässig
                VersandlandWaehrung = MapWaehrung(bestellung.Waehrung),
                VersandlandWaehrungFaktor = 1.0M,

                // *********************************************
                // JTL 1.3.1 & 1.3.2 Standard
                // *********************************************

                AuslieferDatum = null,
                UstId = tFirmaUstIdNrWawi?.UstId ?? string.Empty,
                PremiumVersand = false,
                OutboundId = null,
                FulfillmentLieferant = 0,
                KundenAuftragsnummer = string.Empty,
                IstExterneRechnung = false,
                LieferPrioritaet = bestellung.Priorität <= -5 ? -5 : bestellung.Priorität > 5 ? 5 : bestellung.Priorität,
                IstReadOnly = false,
                Warenlager = null,
                Archiv = 0,
                Reserviert = 1,
                Debitorennr = tKunde.Debitorennr,
                ExternesErstelldatum = null,
                Finanzierungskosten = 0.0M,
                AuftragQuelle = null,
                AuftragQuelleAktion = null,
                ArtikelKarton = null,
                AmazonUser = null,
                KundenNr = tKunde.KundenNr,
                Kundengruppe = tKunde.KundenGruppe,
                ErstelltWawi = DateTime.Now, // Null not allowed
                KundeUstId = tKunde.USTID,
                IstDropshipping = 0, // Null not allowed
                Pending = bestellung.BestellStatus == Common.Enums.Status.NotPaid ? 1 : 0,
                AuftragStatus = 0, // Null nicht zulässig
            };

            // Lieferdatum aus dem frühesten erwarteten Zustelldatum der Artikel
            try
            {
                // The earliest expected delivery date among the articles is used only when the
                // order has no delivery date of its own. Articles without a date are ignored.
                DateTime? fruehestesZustelldatum = null;
                foreach (var artikel in bestellung.Artikel)
                {
                    if (artikel.ErwartetesZustelldatum.HasValue)
                    {
                        if (!fruehestesZustelldatum.HasValue || artikel.ErwartetesZustelldatum < fruehestesZustelldatum)
                        {
                            fruehestesZustelldatum = artikel.ErwartetesZustelldatum;
                        }
                    }
                }

                if (!bestellung.Lieferdatum.HasValue && fruehestesZustelldatum.HasValue)
                {
                    bestellung.Lieferdatum = fruehestesZustelldatum;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            // A maximum delivery time is derived only when a delivery date after the order date
            // exists and none was sent. The cast truncates: 10.5 days gives 10. Results outside
            // 1..183 are dropped.
            if (bestellung.Lieferdatum.HasValue && !bestellung.MaxLiefertage.HasValue && bestellung.Bestelldatum.HasValue && bestellung.Bestelldatum < bestellung.Lieferdatum)
            {
                var tage = 0;
                try
                {
                    var zeitraum = (bestellung.Lieferdatum ?? DateTime.Now) - (bestellung.Bestelldatum ?? DateTime.Now);
                    tage = (int)zeitraum.TotalDays;
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }

                if (tage > 0 && tage < 184)
                {
                    bestellung.MaxLiefertage = tage;
                }
            }

            // In the opposite direction, a missing delivery date is computed as the order date
            // plus the maximum delivery days. A null MaxLiefertage compares false, so nothing is
            // computed then.
            if (!bestellung.Lieferdatum.HasValue && bestellung.Bestelldatum.HasValue && bestellung.MaxLiefertage > 0)
            {
                try
                {
                    bestellung.Lieferdatum = bestellung.Bestelldatum.Value.AddDays(bestellung.MaxLiefertage.Value);
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }
            }

            // Only a maximum delivery time within 1..183 days reaches the Wawi order.
            if (bestellung.MaxLiefertage > 0 && bestellung.MaxLiefertage < 184)
            {
                tAuftrag.MaxLiefertage = bestellung.MaxLiefertage;
            }

            // The expected delivery date is written only when it lies after the order date.
            if (bestellung.Lieferdatum != null)
            {
                if (bestellung.Bestelldatum != null && bestellung.Lieferdatum > bestellung.Bestelldatum)
                {
                    tAuftrag.VoraussichtlichesLieferdatum = bestellung.Lieferdatum;
                }
            }

            // Währungsfaktor
            var kurs = 1.0M;
            try
            {
                // A rate is looked up only when the Wawi default currency differs from the order
                // currency. The unicorn rate is used if it was checked within the last two days
                // and is positive. Otherwise the rate comes from the Wawi currency table, and the
                // old or new table type is chosen by comparing the Wawi version with MinVersion.
                // Any failure leaves the rate at 1.
                var tWaehrung = NewTable.TWaehrung.GetDefault(wawi);
                if (tWaehrung != null && WaehrungsUtil.MapFromIso(tWaehrung.EAMapping) != bestellung.Waehrung)
                {
                    try
                    {
                        var ukurs = UKurs.GetUKurs(unicorn, bestellung.Waehrung);
                        var ukursAktuell = ukurs != null && ukurs.LastCheck.HasValue && ukurs.LastCheck.Value > DateTime.Now.AddDays(-2) && ukurs.Kurs > 0;
                        if (TVersion.GetVersion(wawi, Shop) < MinVersion)
                        {
                            kurs = ukursAktuell ? UKurs.GetKurs(unicorn, bestellung.Waehrung) : Convert.ToDecimal(Table.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                        }
                        else
                        {
                            kurs = ukursAktuell ? UKurs.GetKurs(unicorn, bestellung.Waehrung) : Convert.ToDecimal(NewTable.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                        }

                        // The rate is copied into both order factors and into the factor used for
                        // the positions, and the total is divided by it near the end.
                        tAuftrag.Faktor = kurs;
                        tAuftrag.VersandlandWaehrungFaktor = kurs;
                        factor = kurs;
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            // An address corrected in unicorn adds a note to the process status, joined with a
            // space to any "not released" text. The combined text gets its own status id.
            if (bestellung.LieferanschriftChanges.HasContent())
            {
                vorgangStatus = TextUtils.Append(vorgangStatus, "Adresse durch unicorn 2 korrigiert.", " ").Trim();
                vorgangStatusId = TVorgangstatus.GetOrCreateId(wawi, vorgangStatus);
                tAuftrag.VorgangStatus = (int)vorgangStatusId;
            }

            // Waits a random 100 to 4900 ms (Next(1, 50) yields 1..49, times 100) before checking
            // for an existing order. This spreads out runs for the same order that started
            // together.
            Thread.Sleep(new Random().Next(1, 50) * 100);

            // Check if order already exists
            if (TAuftrag.GetByShopId(wawi, unicorn, shop, bestellung) != null)
            {
                Log.Warning("Order already exists");

                RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Order already exists");
                onError(new ItemError("Order already exists", true).ToList());
                return;
            }

            // Bestellung anlegen
            try
            {
                // From here on tAuftrag.Id is the key that all addresses, positions and payments
                // refer to.
                Wawi.AuftragAnlegen(wawi, tAuftrag);

                ExceptionUtils.DoCatched(() => { rollupDic["TAuftrag"] = tAuftrag.Id; });
            }
            catch (Exception e)
            {
                Log.Warning("Error occured, rollup order, try again on next order sync");
                Log.Warning(e, Shop);

                RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TBestellung");
                onError(new ItemError("Error occured on TBestellung", true).ToList());
                return;
            }

            // The new order id and number are put on the bestellung before the sub-records are
            // added. The duplicate handling at the end may replace them.
            bestellung.WawiId = tAuftrag.Id;
            bestellung.WawiAuftragsNummer = orderno;

            // Anmerkung und Bestellhinweis anlegen
            if (anmerkung.HasContent())
            {
                if (shopSettings.UseBestellHinweisInsteadOfAnmerkung)
                {
                    try
                    {
                        TAuftragText.CreateOrUpdateHinweis(wawi, bestellung.WawiId, anmerkung, true);
                        anmerkung = string.Empty;
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, Shop);
                    }
                }
                else
                {
                    try
                    {
                        TAuftragText.CreateOrUpdateAnmerkung(wawi, bestellung.WawiId, anmerkung, true);
                        anmerkung = string.Empty;
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, Shop);
                    }
                }
            }

            // Lieferanschrift anlegen
            if (versandAnschrift != null)
            {
                if (versandAnschrift.Adresse == null)
                {
                    versandAnschrift.Adresse = adresse;
                }

                if (versandAnschrift.Vorname.IsNullOrEmpty() && kunde.Vorname.HasContent())
                {
                    versandAnschrift.Vorname = kunde.Vorname;
                }

                if (versandAnschrift.Nachname.IsNullOrEmpty() && kunde.Nachname.HasContent())
                {
                    versandAnschrift.Nachname = kunde.Nachname;
                }

                int lieferadressentyp = 0;
                var regAdr = TAdresse.GetId(wawi, tKunde.Id, versandAnschrift, kunde, lieferadressentyp);
                if (regAdr == null)
                {
                    var tAdresse = TAdresse.Build(tKunde.Id, versandAnschrift, kunde, lieferadressentyp);

                    try
                    {
                        Wawi.AdresseInsert(wawi, tAdresse);

                        // As with the customer, a non-positive key counts as a failed insert and
                        // rolls back the whole order.
                        if (tAdresse.Id <= 0)
                        {
                            throw new Exception("invalid primary key");
                        }

                        ExceptionUtils.DoCatched(() => { rollupDic["TAdresse.Lieferadresse"] = tAdresse.Id; });
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Error occured, rollup order, try again on next order sync");
                        Log.Warning(e, Shop);

                        RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TAdresse");
                        onError(new ItemError("Error occured on TAdresse", true).ToList());
                        return;
                    }

                    Log.Info("Created Kundendetails Lieferadresse (" + versandAnschrift + ")");
                }

                // The order's own delivery address is built in every case, either from the
                // delivery address or, when there is none, from the customer.
                tAuftragLieferAdresse = TAuftragAdresse.BuildLieferadresse(bestellung.WawiId, tKunde.Id, versandAnschrift, kunde);
            }
            else
            {
                tAuftragLieferAdresse = TAuftragAdresse.BuildLieferadresse(bestellung.WawiId, tKunde.Id, kunde);
            }

            try
            {
                wawi.Insert(tAuftragLieferAdresse);

                // Stores the order id negated, because the order address row is identified by its
                // order and not by a row id of its own.
                ExceptionUtils.DoCatched(() => { rollupDic["TLieferadresse"] = -1 * tAuftragLieferAdresse.Auftrag; });
            }
            catch (Exception e)
            {
                Log.Warning("Error occured, rollup order, try again on next order sync");
                Log.Warning(e, Shop);

                RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TLieferadresse");
                onError(new ItemError("Error occured on TLieferadresse", true).ToList());
                return;
            }

            Log.Info("Created Bestellung Lieferadresse (" + versandAnschrift + ")");

            // Rechnungsdresse
            if (rechnungsAnschrift != null)
            {
                if (rechnungsAnschrift.Adresse == null)
                {
                    rechnungsAnschrift.Adresse = versandAnschrift?.Adresse ?? adresse;
                }

                if (rechnungsAnschrift.Vorname.IsNullOrEmpty() && kunde.Vorname.HasContent())
                {
                    rechnungsAnschrift.Vorname = kunde.Vorname;
                }

                if (rechnungsAnschrift.Nachname.IsNullOrEmpty() && kunde.Nachname.HasContent())
                {
                    rechnungsAnschrift.Nachname = kunde.Nachname;
                }

                int lieferadressentyp = 1;
                // The billing address is looked up and inserted twice: first as type 1, then as
                // AdresseTyp.Rechnungsadresse. Each lookup inserts a row only when none is found,
                // and both record under the same rollback key, so the later id replaces the
                // earlier one.
                var regAdr = TAdresse.GetId(wawi, tKunde.Id, rechnungsAnschrift, kunde, lieferadressentyp);
                if (regAdr == null)
                {
                    var tAdresse = TAdresse.Build(tKunde.Id, rechnungsAnschrift, kunde, lieferadressentyp);

                    try
                    {
                        Wawi.AdresseInsert(wawi, tAdresse);

                        if (tAdresse.Id <= 0)
                        {
                            throw new Exception("invalid primary key");
                        }

                        ExceptionUtils.DoCatched(() => { rollupDic["TAdresse.Rechnungsadresse"] = tAdresse.Id; });
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Error occured, rollup order, try again on next order sync");
                        Log.Warning(e, Shop);

                        RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TAdresse");
                        onError(new ItemError("Error occured on TAdresse", true).ToList());
                        return;
                    }

                    Log.Info("Created Kundendetails Rechnungsadresse (" + rechnungsAnschrift + ")");
                }
                regAdr = TAdresse.GetId(wawi, tKunde.Id, rechnungsAnschrift, kunde, AdresseTyp.Rechnungsadresse);
                if (regAdr == null)
                {
                    var tAdresse = TAdresse.Build(tKunde.Id, rechnungsAnschrift, kunde, AdresseTyp.Rechnungsadresse);

                    try
                    {
                        Wawi.AdresseInsert(wawi, tAdresse);

                        if (tAdresse.Id <= 0)
                        {
                            throw new Exception("invalid primary key");
                        }

                        ExceptionUtils.DoCatched(() => { rollupDic["TAdresse.Rechnungsadresse"] = tAdresse.Id; });
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Error occured, rollup order, try again on next order sync");
                        Log.Warning(e, Shop);

                        RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TAdresse");
                        onError(new ItemError("Error occured on TAdresse", true).ToList());
                        return;
                    }

                    Log.Info("Created Kundendetails Rechnungsadresse (" + rechnungsAnschrift + ")");
                }

                // As with delivery, the order's billing address is built from the billing address
                // when there is one, or from the customer otherwise.
                tAuftragRechnungsAdresse = TAuftragAdresse.BuildRechnungsadresse(bestellung.WawiId, tKunde.Id, rechnungsAnschrift, kunde);
            }
            else
            {
                tAuftragRechnungsAdresse = TAuftragAdresse.BuildRechnungsadresse(bestellung.WawiId, tKunde.Id, kunde);
            }

            try
            {
                wawi.Insert(tAuftragRechnungsAdresse);

                ExceptionUtils.DoCatched(() => { rollupDic["TRechnungsadresse"] = -1 * tAuftragRechnungsAdresse.Auftrag; });
            }
            catch (Exception e)
            {
                Log.Warning("Error occured, rollup order, try again on next order sync");
                Log.Warning(e, Shop);

                RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TRechnungsadresse");
                onError(new ItemError("Error occured on TRechnungsadresse", true).ToList());
                return;
            }

            Log.Info("Created Bestellung Rechnungsadresse (" + rechnungsAnschrift + ")");

            // Artikel hinzufügen
            var steuerCount = new Dictionary<Steuer, int>();

            // Position sort counter. ProcessArtikel advances it by reference, and coupons and
            // shipping continue from its value.
            var auftragZaehler = 1;
            // The delivery country falls back through the delivery address, the customer address
            // and the billing address, ending at DE. The merchant country is derived from
            // VersandlandISO set on the order.
            var lieferland = versandAnschrift?.Adresse?.Land ?? adresse?.Land ?? rechnungsAnschrift?.Adresse?.Land ?? Land.DE;
            var haendlerland = Land.GetLandFromIso(tAuftrag?.VersandlandISO ?? "DE");

            // Builds the log summary: it starts with "mit" and gets one entry per article, coupon
            // and shipping position, passed to TLog.OrderAdded.
            var sb = new StringBuilder("mit");

            Log.Info("Now process {0} articles", bestellung.Artikel.Count);

            var spracheStandard = TSpracheUsed.GetStandard(wawi).WawiId;
            // Any VAT id on the delivery address, billing address or customer marks the order as
            // VAT-exempt for ProcessArtikel. A failed check leaves it false.
            var isVatExempt = false;
            try
            {
                if (bestellung?.Lieferanschrift?.UStId?.HasContent() == true || bestellung?.Rechnungsanschrift?.UStId?.HasContent() == true || kunde?.UStId?.HasContent() == true)
                {
                    isVatExempt = true;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            var tAuftragId = tAuftrag.Id;

            // The unicorn shop list is read once and reused for each article's CheckAction calls.
            var shops = UShop.GetShops(unicorn, forceAll: false);
            foreach (var artikel in bestellung.Artikel)
            {
                try
                {
                    // A failure on any single article rolls back the whole order, including the
                    // positions that were already inserted.
                    ProcessArtikel(wawi,
                        Shop,
                        artikel,
                        tAuftragId,
                        lieferland,
                        haendlerland,
                        ref auftragZaehler,
                        shopSettings,
                        bestellung,
                        wawiFirma,
                        (int)spracheStandard,
                        factor,
                        isVatExempt);

                    var artikelName = artikel.Name.WithFallbackStringEmpty(false);
                    var artikelNummer = artikel.ArtikelNummer.HasContent() ? $"{artikel.ArtikelNummer}-" : "";
                    var artikelExternalId = artikel.ShopId.WithFallbackStringEmpty(false);

                    // An entry looks like " Mug(M1-77) (4.50 €)," for name Mug, article number M1,
                    // shop id 77 and price 4.5. The number and its dash are left out when the
                    // article has no number.
                    sb.Append($" {artikelName}({artikelNummer}{artikelExternalId}) ({artikel.Preis:F} €),");
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");
                    Log.Warning(e, Shop);

                    RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on processing article");
                    onError(new ItemError("Error occured on processing article", true).ToList());
                    return;
                }

                // Every unicorn shop gets an action check for the article and, if present, its
                // parent. Errors are swallowed so that they cannot affect the order.
                foreach (var uShop in shops)
                {
                    try
                    {
                        UArtikel.CheckAction(unicorn, uShop, artikel, false, ActionValue.Wawi, false, false, new HashSet<Common.Enums.Features>(), true, null, "JtlConnector.CreateBestellung", true, false);
                    }
                    catch
                    {
                        // Ignore
                    }

                    try
                    {
                        if (artikel.Parent != null)
                        {
                            UArtikel.CheckAction(unicorn, uShop, artikel.Parent, false, ActionValue.Wawi, false, false, new HashSet<Common.Enums.Features>(), true, null, "JtlConnector.CreateBestellung", true, false);
                        }
                    }
                    catch
                    {
                        // Ignore
                    }
                }

                if (!steuerCount.ContainsKey(artikel.MwSt))
                {
                    steuerCount.Add(artikel.MwSt, 0);
                }

                steuerCount[artikel.MwSt] += 1;
            }

            // Check order got artikel positions
            if (!TAuftragPosition.ExistsAnyByBestellungId(wawi, bestellung.WawiId))
            {
                Log.Warning("Order got no active positions, rollup order, try again on next order sync");

                RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Order got no active positions");
                onError(new ItemError("Order got no active positions", true).ToList());
                return;
            }

            // The rate with the highest count wins. With 3 articles at the full rate and 1 at the
            // reduced rate, the full rate is chosen. Ties go to the first match in dictionary
            // enumeration, and an order with no articles falls back to the full German rate.
            var steuer = steuerCount.Where(x => x.Value == steuerCount.Max(v => v.Value)).Select(x => x.Key).FirstOrDefault() ?? Steuer.UStDeVoll;
            var umsatzSteuerFrei = UStFrei.NichtUstFrei;
            // When the dominant rate has no VAT, the order is re-read and given an exemption. A
            // delivery country outside the EU, or an unknown one, gives AusserhalbEu. An EU
            // country with a VAT id on any of the three sources gives Igl. An EU country without
            // one keeps NichtUstFrei.
            if (steuer == Steuer.NoMwSt)
            {
                try
                {
                    var auftrag = TAuftrag.GetById(wawi, bestellung.WawiId, false);
                    if (auftrag != null)
                    {
                        if (rechnungsAnschrift == null)
                        {
                            // With no billing address, one is assembled from the customer. A
                            // missing delivery address then reuses it, so the country checks below
                            // have an address to read.
                            bestellung.Rechnungsanschrift = new Anschrift
                            {
                                Adresse = adresse,
                                Anrede = kunde.Anrede,
                                Email = kunde.Email,
                                Fax = kunde.Fax,
                                Firma = kunde.Firma,
                                FirmenZusatz = kunde.FirmenZusatz,
                                Geschlecht = kunde.Geschlecht,
                                Mobil = kunde.Mobil,
                                Nachname = kunde.Nachname,
                                Telefon = kunde.Telefon,
                                Zhd = kunde.Zhd,
                                UStId = kunde.UStId,
                                Vorname = kunde.Vorname,
                                Titel = kunde.Titel
                            };
                        }
                        if (bestellung.Lieferanschrift == null)
                        {
                            bestellung.Lieferanschrift = bestellung.Rechnungsanschrift;
                        }
                        if (bestellung?.Lieferanschrift?.Adresse?.Land?.Eu != true)
                        {
                            auftrag.Steuereinstellung = UStFrei.AusserhalbEu;
                            umsatzSteuerFrei = UStFrei.AusserhalbEu;
                        }
                        else if (bestellung?.Lieferanschrift?.Adresse?.Land?.Eu == true)
                        {
                            if (bestellung.Lieferanschrift.UStId.HasContent() || bestellung.Rechnungsanschrift.UStId.HasContent() || kunde.UStId.HasContent())
                            {
                                auftrag.Steuereinstellung = UStFrei.Igl;
                                umsatzSteuerFrei = UStFrei.Igl;
                            }
                        }

                        Wawi.AuftragAendern(wawi, auftrag, load: true);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }
            }

            // The tax key for coupon and shipping positions comes from the standard tax class and
            // the destination tax zone. The zone comes from the delivery address, then the billing
            // address, then the customer, ending at DE, and the key is chosen through the
            // exemption decided above.
            var steuerklasse = TSteuerklasse.GetIdFromStandard(wawi);
            var ziellandSteuerzone = Land.DE;
            if (bestellung.Lieferanschrift != null && bestellung.Lieferanschrift.Adresse != null && bestellung.Lieferanschrift.Adresse.Land != null)
            {
                ziellandSteuerzone = bestellung.Lieferanschrift.Adresse.Land;
            }
            else if (bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && bestellung.Rechnungsanschrift.Adresse.Land != null)
            {
                ziellandSteuerzone = bestellung.Rechnungsanschrift.Adresse.Land;
            }
            else if (bestellung.Kunde != null && bestellung.Kunde.Adresse != null && bestellung.Kunde.Adresse.Land != null)
            {
                ziellandSteuerzone = bestellung.Kunde.Adresse.Land;
            }
            else
            {
                ziellandSteuerzone = Land.DE;
            }
            var steuerzone = TArtikel.GetSteuerZoneNew(wawi, wawiFirma, ziellandSteuerzone);
            var steuersatzId = TSteuersatz.GetSteuerschlüssel(wawi, steuerzone, steuerklasse.Id, umsatzSteuerFrei == UStFrei.Igl, umsatzSteuerFrei == UStFrei.AusserhalbEu, umsatzSteuerFrei == UStFrei.ReverseCharge);

            // Gutscheine hinzufügen
            foreach (var gutschein in bestellung.Gutscheine)
            {
                // Position name: a null code gives "Coupon", the code "Rabatt" is kept as is, and
                // any other code is shown as "Coupon - Code: …".
                var bestand = gutschein.Code;
                if (bestand == null)
                {
                    bestand = "Coupon";
                }
                else if (bestand != "Rabatt")
                {
                    bestand = "Coupon - Code: " + bestand;
                }
                // The coupon is a position without an article. Its gross discount is converted to
                // net at the dominant rate and negated, so it lowers the order total.
                var couponAuftragPosition = new TAuftragPosition
                {
                    Artikel = 0, // Kein Artikel
                    Auftrag = (int)tAuftrag.Id,
                    VKNetto = -1 * Steuer.CalcNetto(gutschein.Rabatt, steuer.Satz),
                    MwSt = steuer.Satz,
                    Anzahl = 1.0M,
                    Name = bestand,
                    Rabatt = 0.0M,
                    ArtNr = string.Empty,
                    Type = BestellposType.Coupon,
                    Hinweis = gutschein.Bemerkung.WithFallbackStringEmpty(false),
                    Sort = auftragZaehler++, // Fortlaufende Nummer vergeben - ab 100.000 Funktioniert die Positionsberechnung nicht mehr!

                    NameStandard = bestand,

                    // *********************************************
                    // JTL 1.3.1 & 1.3.2 Standard
                    // *********************************************

                    KonfigVater = null,
                    Konfigitem = null,
                    EKNetto = 0.0M,
                    Reserviert = 1,
                    Steuerklasse = 1, // Standardsteuersatz
                    Einheit = string.Empty,
                    AuftragStueckliste = null,
                    EbayTransaction = null,
                    Faktor = 1.0M,
                    Steuerschluessel = steuersatzId,
                    WertNettoGesamtFixiert = null,
                    WertBruttoGesamtFixiert = null,
                    HatUpload = 0
                };

                try
                {
                    // Each coupon insert overwrites the same rollback key, so only the last coupon
                    // id is kept. A failure rolls back the whole order.
                    Wawi.AuftragPositionAnlegen(wawi, couponAuftragPosition, load: false);

                    ExceptionUtils.DoCatched(() => { rollupDic["TAuftragPositionCoupon"] = couponAuftragPosition.Id; });

                    sb.Append($" {couponAuftragPosition.Name} (netto: {couponAuftragPosition.VKNetto:F} €),");
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");
                    Log.Warning(e, Shop);

                    RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on tBestellposCoupon");
                    onError(new ItemError("Error occured on tBestellposCoupon", true).ToList());
                    return;
                }
            }

            //Insert versand article
            if (!bestellung.IsDownload)
            {
                // The shipping position name comes from the Wawi shipping method, then from the
                // carrier as "Versand (…)", then plain "Versand". Download orders get no shipping
                // position, while a shipping cost of zero still produces one.
                string name;
                if (tVersandart != null && tVersandart.Name.HasContent())
                {
                    name = tVersandart.Name;
                }
                else if (bestellung.VersandDienstleister.HasContent())
                {
                    name = "Versand (" + bestellung.VersandDienstleister + ")";
                }
                else
                {
                    name = "Versand";
                }
                var versandAuftragPosition = new TAuftragPosition
                {
                    Artikel = 0, // Kein Artikel
                    Auftrag = (int)tAuftrag.Id,
                    VKNetto = Steuer.CalcNetto(bestellung.Versandkosten, steuer.Satz),
                    MwSt = steuer.Satz,
                    Anzahl = 1.0M,
                    Name = name,
                    Rabatt = 0.0M,
                    ArtNr = string.Empty,
                    Type = BestellposType.Versand,
                    Hinweis = string.Empty,
                    Sort = auftragZaehler++, // Fortlaufende Nummer vergeben - ab 100.000 Funktioniert die Positionsberechnung nicht mehr!

                    NameStandard = name,

                    // *********************************************
                    // JTL 1.3.1 & 1.3.2 Standard
                    // *********************************************

                    KonfigVater = null,
                    Konfigitem = null,
                    EKNetto = 0.0M,
                    Reserviert = 1,
                    Steuerklasse = 1, // Standardsteuersatz
                    Einheit = string.Empty,
                    AuftragStueckliste = null,
                    EbayTransaction = null,
                    Faktor = 1.0M,
                    Steuerschluessel = steuersatzId,
                    WertNettoGesamtFixiert = null,
                    WertBruttoGesamtFixiert = null,
                    HatUpload = 0
                };

                try
                {
                    Wawi.AuftragPositionAnlegen(wawi, versandAuftragPosition, load: false);

                    ExceptionUtils.DoCatched(() => { rollupDic["TAuftragPositionVersand"] = versandAuftragPosition.Id; });

                    sb.Append($" {versandAuftragPosition.Name} (netto: {versandAuftragPosition.VKNetto:F} €),");
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");
                    Log.Warning(e, Shop);

                    RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on tBestellposCoupon");
                    onError(new ItemError("Error occured on tBestellposCoupon", true).ToList());
                    return;
                }
            }

            // The external-invoice and read-only flags are set only when Wawi is at least version
            // 1.4.0.0. A failed version read counts as older.
            var display_IstExterneRechnung = false;
            try
            {
                display_IstExterneRechnung = TVersion.GetVersion(wawi, shop) >= new Version("1.4.0.0");
            }
            catch (Exception e)
            {
                Log.Warning("Could not get version");
                Log.Warning(e, Shop);
                display_IstExterneRechnung = false;
            }

            if (display_IstExterneRechnung)
            {
                // 1. Neu anzulegende Aufträge haben die Eigenschaft tAuftrag.cReadOnly ebenso wie 
                // tAuftrag.cIstExterneRechnung immer auf ‚0‘, bzw. ‚N‘ gesetzt, und zwar unabhängig davon, ob 
                // auf dem Bildschirm Bestellungseigenschaften des Auftrags ‚Auftrag Sperren‘ bzw. 
                // ‚Auftrag ist externe Rechnung‘ gewählt war.
                // 2. Ist der Auftrag danach mit Wawi geöffnet, erhalten die Felder ihr korrektes Steuerflag 
                if (bestellung.IsExterneRechnung)
                {
                    try
                    {
                        // External invoices are also made read-only. Orders that are only
                        // read-only get that single flag.
                        tAuftrag.IstExterneRechnung = true;
                        tAuftrag.IstReadOnly = true;
                        Wawi.AuftragAendern(wawi, tAuftrag, load: true);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, Shop);
                    }
                }
                else if (bestellung.IsReadOnly)
                {
                    try
                    {
                        tAuftrag.IstReadOnly = true;
                        Wawi.AuftragAendern(wawi, tAuftrag, load: true);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, Shop);
                    }
                }
            }

            // Logs the order with the summary of all positions collected above.
            TLog.OrderAdded(wawi, Shop, bestellung, sb.ToString());

            // Zahlungen hinzufügen
            if (settings.ZahlungUebernehmen && bestellung.Gesamtkosten > 0)
            {
                // This branch covers orders with no usable payment entry, meaning none with both a
                // positive amount and a Wawi payment method. A paid order gets one payment for the
                // full total. A partly paid order gets one for the paid part.
                if (bestellung.Zahlungen == null || bestellung.Zahlungen.Count == 0 || !bestellung.Zahlungen.Any(zahlung => zahlung.Betrag > 0 && zahlung.WawiZahlungsartId > 0))
                {
                    if (needToMarkOrderAsPayed)
                    {
                        // The payment date falls back from the payment date to the order date to
                        // now. The payment method is the one passed in, and the user is the Wawi
                        // user of this shop.
                        var tZahlung = new TZahlung
                        {
                            Datum = bestellung.ZahlungsDatum ?? bestellung.Bestelldatum ?? DateTime.Now,
                            Betrag = bestellung.Gesamtkosten,
                            Bestellung = Convert.ToInt32(tAuftragId),
                            Anzahlung = 0,
                            Hinweis = null,
                            KeinExport = 0,
                            SKRManuell = null,
                            Name = tZahlungsart.Name,
                            Zahlungsart = (int)tZahlungsart.Id,
                            Benutzer = (int)TBenutzer.GetOrCreateUnicornBenutzer(wawi, Shop).Id,
                            ZahlungsabgleichUmsatz = 0,
                            Zuweisungstyp = 0,
                            Zahlungstyp = 0,
                            ExternalTransactionId = bestellung.ZahlungsTransactionId.WithFallbackStringEmpty(false)
                        };

                        try
                        {
                            // A payment is inserted only when no row exists with the same order,
                            // amount and method, and only from one cent upward. A rerun therefore
                            // does not book the same payment twice.
                            if (wawi.Select<TZahlung>().Where(TZahlung.Columns.Bestellung, tZahlung.Bestellung).Where(TZahlung.Columns.Betrag, tZahlung.Betrag).Where(TZahlung.Columns.Zahlungsart, tZahlung.Zahlungsart).ExecuteFirst() == null)
                            {
                                if (tZahlung.Betrag >= 0.01M)
                                {
                                    wawi.Insert(tZahlung);

                                    ExceptionUtils.DoCatched(() => { rollupDic["TZahlung"] = tZahlung.Id; });
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning("Error occured, rollup order, try again on next order sync");
                            Log.Warning(e, Shop);

                            RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TZahlung");
                            onError(new ItemError("Error occured on TZahlung", true).ToList());
                            return;
                        }
                    }
                    else if (bestellung.TeilPaid && bestellung.TeilPaidWert > 0)
                    {
                        var tZahlung = new TZahlung
                        {
                            Datum = bestellung.ZahlungsDatum ?? bestellung.Bestelldatum ?? DateTime.Now,
                            Betrag = bestellung.TeilPaidWert,
                            Bestellung = Convert.ToInt32(tAuftragId),
                            Anzahlung = 0,
                            Hinweis = null,
                            KeinExport = 0,
                            SKRManuell = null,
                            Name = tZahlungsart.Name,
                            Zahlungsart = (int)tZahlungsart.Id,
                            Benutzer = (int)TBenutzer.GetOrCreateUnicornBenutzer(wawi, Shop).Id,
                            ZahlungsabgleichUmsatz = 0,
                            Zuweisungstyp = 0,
                            Zahlungstyp = 0,
                            ExternalTransactionId = bestellung.ZahlungsTransactionId.WithFallbackStringEmpty(false)
                        };

                        try
                        {
                            if (wawi.Select<TZahlung>().Where(TZahlung.Columns.Bestellung, tZahlung.Bestellung).Where(TZahlung.Columns.Betrag, tZahlung.Betrag).Where(TZahlung.Columns.Zahlungsart, tZahlung.Zahlungsart).ExecuteFirst() == null)
                            {
                                if (tZahlung.Betrag >= 0.01M)
                                {
                                    wawi.Insert(tZahlung);

                                    ExceptionUtils.DoCatched(() => { rollupDic["TZahlung"] = tZahlung.Id; });
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning("Error occured, rollup order, try again on next order sync");
                            Log.Warning(e, Shop);

                            RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TZahlung");
                            onError(new ItemError("Error occured on TZahlung", true).ToList());
                            return;
                        }
                    }
                }
                else
                {
                    // With usable payment entries, the first one is topped up for paid or
                    // non-partial orders until the entries cover the total. For a total of 50 and
                    // entries of 30 and 10, the first becomes 40.
                    var restkosten = bestellung.Gesamtkosten;

                    try
                    {
                        if (needToMarkOrderAsPayed || !bestellung.TeilPaid || bestellung.TeilPaidWert <= 0)
                        {
                            var sum = bestellung.Zahlungen.Sum(zahlung => zahlung.Betrag);
                            if (restkosten > sum)
                            {
                                bestellung.Zahlungen[0].Betrag = bestellung.Zahlungen[0].Betrag + (restkosten - sum);
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, Shop);
                    }

                    // Each usable entry is booked at most up to the remaining amount. With a
                    // remainder of 50 and entries of 40 and 10, the first books 40 and leaves 10.
                    // The second would leave 0, which is not positive, so the remainder of 10 is
                    // booked instead. Once the remainder is used up, the next entry books 0 and
                    // the loop stops.
                    foreach (var zahlung in bestellung.Zahlungen)
                    {
                        if (zahlung.WawiZahlungsartId > 0 && zahlung.Betrag > 0)
                        {
                            var tZahlung = new TZahlung
                            {
                                Datum = zahlung.ZahlungsDatum ?? bestellung.Bestelldatum ?? DateTime.Now,
                                Betrag = restkosten - zahlung.Betrag > 0 ? zahlung.Betrag : restkosten,
                                Bestellung = Convert.ToInt32(tAuftragId),
                                Anzahlung = 0,
                                Hinweis = zahlung.Hinweis,
                                KeinExport = 0,
                                SKRManuell = null,
                                Name = zahlung.WawiZahlungsartName,
                                Zahlungsart = (int)zahlung.WawiZahlungsartId,
                                Benutzer = (int)TBenutzer.GetOrCreateUnicornBenutzer(wawi, Shop).Id,
                                ZahlungsabgleichUmsatz = 0,
                                Zuweisungstyp = 0,
                                Zahlungstyp = 0,
                                ExternalTransactionId = bestellung.ZahlungsTransactionId.WithFallbackStringEmpty(false)
                            };

                            if (tZahlung.Betrag <= 0)
                            {
                                break;
                            }

                            try
                            {
                                if (wawi.Select<TZahlung>().Where(TZahlung.Columns.Bestellung, tZahlung.Bestellung).Where(TZahlung.Columns.Betrag, tZahlung.Betrag).Where(TZahlung.Columns.Zahlungsart, tZahlung.Zahlungsart).ExecuteFirst() == null)
                                {
                                    if (tZahlung.Betrag >= 0.01M)
                                    {
                                        wawi.Insert(tZahlung);

                                        TLog.OrderSetPaid(wawi, Shop, bestellung, (tZahlungsart?.Name.WithFallbackStringEmpty(false)) + "[1]");

                                        ExceptionUtils.DoCatched(() => { rollupDic["TZahlung"] = tZahlung.Id; });

                                        // The remainder is reduced only after a real insert. An
                                        // entry skipped as a duplicate or for being under one cent
                                        // leaves it unchanged.
                                        restkosten -= tZahlung.Betrag;
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Warning("Error occured, rollup order, try again on next order sync");
                                Log.Warning(e, Shop);

                                RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TZahlung");
                                onError(new ItemError("Error occured on TZahlung", true).ToList());
                                return;
                            }
                        }
                    }
                }
            }

            // Zahlungsdaten (TInetZahlungsinfo) hinzufügen
            if (zahlungsdaten != null)
            {
                // Stores the payment details for the order. Card number and CVV are the values
                // masked earlier, because the same payment object is reused.
                if (bestellung.ZahlungsartIstLastschrift || bestellung.ZahlungsartIstKreditkarte || bestellung.ZahlungsartIstÜberweisungMitAnderenBankdaten)
                {
                    var tInetzahlungsinfo = new TInetzahlungsinfo
                    {
                        Id = 99999, // Zugewiesen in der Wawi
                        InetBestellung = 0,
                        BankName = zahlungsdaten.Bank,
                        BLZ = zahlungsdaten.Blz,
                        KontoNr = zahlungsdaten.KontoNummer,
                        KartenNr = zahlungsdaten.Kartennummer,
                        Gueltigkeit = zahlungsdaten.Gueltigkeit,
                        CVV = zahlungsdaten.CVV,
                        KartenTyp = zahlungsdaten.KartenTyp,
                        Inhaber = zahlungsdaten.Inhaber,
                        Bestellung = Convert.ToInt32(tAuftragId),
                        Shop = Convert.ToInt32(bestellung.Shop.Id),
                        IBAN = zahlungsdaten.IBAN,
                        BIC = zahlungsdaten.BIC
                    };

                    try
                    {
                        wawi.Insert(tInetzahlungsinfo);

                        ExceptionUtils.DoCatched(() => { rollupDic["TInetzahlungsinfo"] = tInetzahlungsinfo.Id; });
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Error occured, rollup order, try again on next order sync");
                        Log.Warning(e, Shop);

                        RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on TInetzahlungsinfo");
                        onError(new ItemError("Error occured on TInetzahlungsinfo", true).ToList());
                        return;
                    }
                }
            }

            // The stored order is re-read after all inserts. A set fully-delivered flag is
            // cleared, and a missing shop number is replaced by the selected shop. Each fix is
            // saved on its own, and errors are only logged.
            try
            {
                var tAuftragCheck = TAuftrag.GetById(wawi, tAuftragId, true);
                if (tAuftragCheck != null)
                {
                    if (tAuftragCheck.KomplettAusgeliefert)
                    {
                        try
                        {
                            Log.Info("Fix Komplett ausgeliefert");

                            tAuftragCheck.KomplettAusgeliefert = false;

                            Wawi.AuftragAendern(wawi, tAuftragCheck, load: true);
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, Shop);
                        }
                    }

                    // Wawi 1.2.X bug
                    if (tAuftragCheck.Shop <= 0 && orderedShopNumber > 0)
                    {
                        try
                        {
                            Log.Info("Fix Shop = 0");

                            tAuftragCheck.Shop = orderedShopNumber;

                            Wawi.AuftragAendern(wawi, tAuftragCheck, load: true);
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, Shop);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            // Artikelnamen aktualisieren
            try
            {
                // Every position whose standard name differs from its display name gets the
                // display name copied into the standard name. Single failures are only logged.
                var articleNames = TAuftragPosition.GetByBestellungId(wawi, tAuftragId, false, false, true);
                foreach (var articleName in articleNames)
                {
                    if (articleName.NameStandard != articleName.Name)
                    {
                        try
                        {
                            articleName.NameStandard = articleName.Name;
                            TAuftragPosition.Update(wawi, articleName);
                        }
                        catch (Exception e)
                        {
                            Log.ReleaseVerbose(e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            // Sprache Auftragspositionen
            if (sprache != null && sprache?.WawiId > 0)
            {
                try
                {
                    var sprachStandard = TSpracheUsed.GetByIso(wawi, TSpracheUsed.GetStandard(wawi));
                    if (sprachStandard != null && sprachStandard?.WawiId > 0)
                    {
                        if (sprache?.WawiId != sprachStandard.WawiId)
                        {
                            var articleNames = TAuftragPosition.GetByBestellungId(wawi, tAuftragId, true, false, false);
                            foreach (var articleName in articleNames)
                            {
                                try
                                {
                                    var article = new Artikel();
                                    article.WawiId = (long)articleName.Artikel;


                                    var newArticleName = TArtikelBeschreibung.GetArtikelName(wawi, article, Convert.ToInt32(bestellung.Shop.Id), sprache);
                                    if (newArticleName.HasContent() && articleName.Name != newArticleName)
                                    {
                                        articleName.Name = newArticleName;
                                        TAuftragPosition.Update(wawi, articleName);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.ReleaseVerbose(e);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }
            }

            // Saves the order to unicorn before the total is converted back below. The saved total
            // is therefore still in the Wawi currency.
            UBestellung.Save(unicorn, Shop, bestellung);

            // The order-created workflow runs only when the assembly file exists. Here the flag
            // and path come from shopSettings.
            if (shopSettings.UseJTLWorkflow)
            {
                try
                {
                    if (File.Exists(shopSettings.JTLWorkflowAssemblyPath))
                    {
                        new JTLWorkflow(wawi, unicorn, Shop, shopSettings).Auftrag(bestellung, JTLWorkflow.AuftragEvent.AuftragErstellt);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }
            }

            // A paid order is marked paid in unicorn, and the fully-paid workflow event is raised
            // for it.
            if (settings.ZahlungUebernehmen && needToMarkOrderAsPayed)
            {
                UBestellung.SetPaid(unicorn, Shop, bestellung, true);

                if (shopSettings.UseJTLWorkflow)
                {
                    try
                    {
                        if (File.Exists(shopSettings.JTLWorkflowAssemblyPath))
                        {
                            new JTLWorkflow(wawi, unicorn, Shop, shopSettings).Auftrag(bestellung, JTLWorkflow.AuftragEvent.AuftragKomplettBezahlt);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, Shop);
                    }
                }
            }
            // For a foreign currency the total is divided by the rate, so 110 at a rate of 1.1
            // becomes 100. A non-positive rate divides by 1. The statistic and the callback
            // receive this value.
            if (!kurs.IsApproximatelyEqual(1.00m, 0.0001m))
            {
                try
                {
                    bestellung.Gesamtkosten = bestellung.Gesamtkosten / (kurs > 0 ? kurs : 1);
                }
                catch (Exception e)
                {
                    Log.Warning(e.Message);
                }
            }

            // Mapping der Artikel laden
            try
            {
                // Reloads each article's Wawi mapping so that the ids are current for the unicorn
                // write-back at the end.
                foreach (var artikel in bestellung.Artikel)
                {
                    TArtikel.LoadMapping(wawi, shop, artikel, settings, true);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            // The statistic flag is set in unicorn only when sending reports success.
            if (Statistic.Send(bestellung, licence, haendlerLand, haendlerPlz, unicorn, shop))
            {
                UBestellung.SetStatistic(unicorn, Shop, bestellung, true);
            }

            try
            {
                // Copies each position's display name into its standard name in a single
                // statement, so the translated names set above become the standard names too.
                wawi.Execute($"UPDATE Verkauf.tAuftragPosition SET cNameStandard = cName WHERE kAuftrag = {tAuftrag.Id}");
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            // An order on hold gets the marketplace-review hold reason, created if needed. This
            // happens only when no hold reason is set yet. The order is then marked locked in
            // unicorn and the change is logged.
            if (bestellung.BestellStatus == Common.Enums.Status.onHold)
            {
                // Auftrag sperren
                try
                {
                    var auftrag = TAuftrag.GetById(wawi, tAuftragId, forceReadOnly: false);
                    if (auftrag != null && auftrag.RueckhalteGrund <= 0)
                    {
                        var rueckhalteGrund = TRueckhalteGrund.GetOrCreate(wawi, "In Prüfung durch Marktplatz");
                        if (rueckhalteGrund != null && rueckhalteGrund.Id > 0)
                        {
                            auftrag.RueckhalteGrund = (int)rueckhalteGrund.Id;
                            Wawi.AuftragAendern(wawi, auftrag, load: true);
                            UBestellung.SetLocked(unicorn, Shop, bestellung, true);
                            Log.ReleaseVerbose("Auftrag gesperrt, {0}", bestellung.ShopId);
                            TLog.OrderChanged(wawi, Shop, bestellung, $"[{tAuftragId}] Bestellung gesperrt, wird vom Marktplatz aktuell geprüft");
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }
            }


            // order status reset
            var wawiOrder = TAuftrag.GetById(wawi, tAuftragId, forceReadOnly: true);
            if (wawiOrder != null && wawiOrder.AuftragStatus > 0)
            {
                // Calculate order eckdaten again
                Wawi.AuftragEckdatenBerechnen(wawi, tAuftragId);
                wawiOrder.AuftragStatus = 0;

                // false is correct
                Wawi.AuftragAendern(wawi, wawiOrder, false);
                Log.ReleaseVerbose("Auftragsstatus korrigiert, {0}", tAuftragId);
            }

            // bestellung got still order no? then fetch data again. that was sync at same time problem
            Thread.Sleep(new Random().Next(1, 50) * 100);

            // Looks up all orders for this shop id by marketplace name, and then by the manual
            // marketplace if needed. Finding none, not even the order just created, rolls back
            // this run.
            var auftrageByShopId = TAuftrag.GetAllByShopId(wawi, unicorn, shop, bestellung, bestellung.Shop.Marketplace.ToString(), false, oldestDate);

            // Last resort
            if (auftrageByShopId == null || auftrageByShopId.Count == 0)
            {
                if (bestellung.ManuellerMarktplatz.HasContent())
                {
                    auftrageByShopId = TAuftrag.GetAllByShopId(wawi, unicorn, shop, bestellung, bestellung.ManuellerMarktplatz, false, oldestDate);
                }

                if (auftrageByShopId == null || auftrageByShopId.Count == 0)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");

                    RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on GetAllByShopId() 1");
                    onError(new ItemError("Error occured on GetAllByShopId() 1", true).ToList());
                    return;
                }
            }

            // Check, bestellung was multiple insert
            if (auftrageByShopId != null && auftrageByShopId.Count > 1)
            {
                Log.Warning("Bestellung was multiple inserted. Try now to fix that!");

                var withArticle = new List<TAuftrag>();
                foreach (var auftrag in auftrageByShopId)
                {
                    try
                    {
                        if (TAuftragPosition.ExistsAnyByBestellungId(wawi, auftrag.Id))
                        {
                            withArticle.Add(auftrag);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }

                if (withArticle.Count == 0)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");

                    RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on GetAllByShopId() 1");
                    onError(new ItemError("Error occured on GetAllByShopId() 1", true).ToList());
                    return;
                }

                var aeltesterTAuftrag = withArticle.OrderBy(i => i.Id).First();
                foreach (var tAuftragItem in auftrageByShopId.Where(i => i.Id != aeltesterTAuftrag.Id))
                {
                    try
                    {
                        wawi.Execute($"SET CONTEXT_INFO 0x5104; DELETE FROM tAuftrag WHERE kAuftrag = {tAuftragItem.Id};");
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }

                // The kept order's id and number replace those of this run. The lookup is then
                // repeated: no match, or still more than one, rolls back this run.
                bestellung.WawiId = aeltesterTAuftrag.Id;
                bestellung.WawiAuftragsNummer = aeltesterTAuftrag.AuftragsNr;

                auftrageByShopId = TAuftrag.GetAllByShopId(wawi, unicorn, shop, bestellung, bestellung.Shop.Marketplace.ToString(), false, oldestDate);

                // Last resort
                if (auftrageByShopId == null || auftrageByShopId.Count == 0)
                {
                    if (bestellung.ManuellerMarktplatz.HasContent())
                    {
                        auftrageByShopId = TAuftrag.GetAllByShopId(wawi, unicorn, shop, bestellung, bestellung.ManuellerMarktplatz, false, oldestDate);
                    }

                    if (auftrageByShopId == null || auftrageByShopId.Count == 0)
                    {
                        Log.Warning("Error occured, rollup order, try again on next order sync");

                        RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on GetAllByShopId() 2");
                        onError(new ItemError("Error occured on GetAllByShopId() 2", true).ToList());
                        return;
                    }
                }

                if (auftrageByShopId != null && auftrageByShopId.Count > 1)
                {
                    Log.Warning("Bestellung is still multiple inserted. Fix didnt work! Rollup order now!");

                    RollUp(wawi, rollupDic, bestellung, benutzer?.Id ?? 1L, "Error occured on GetAllByShopId() 2");
                    onError(new ItemError("Error occured on GetAllByShopId() 2", true).ToList());
                    return;
                }

                // Saves again so that unicorn holds the id and number of the kept order.
                UBestellung.Save(unicorn, Shop, bestellung);
            }

            // Artikelnummern neu laden
            foreach (var artikel in bestellung.Artikel)
            {
                try
                {
                    // Quantities below 0.0001 are written as 1. The net price is derived from the
                    // gross price and the article's rate. Failures only skip the position
                    // concerned.
                    var mengeNew = artikel.Menge < 0.0001M ? 1.0M : artikel.Menge;
                    var preisNetto = Steuer.CalcNetto(artikel.Preis, artikel.MwSt);

                    UBestellungPosition.InsertOrUpdate(unicorn, Shop, bestellung.ShopId, tAuftragId, artikel.IdentifierForBestellPosition, artikel.AuftragsPositionId, mengeNew, null, preisNetto);
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }
            }

            // Reached only when every required step succeeded. The bestellung passed on carries
            // the Wawi id, the order number and the converted total.
            onSucces(bestellung);
        }
    }
}
