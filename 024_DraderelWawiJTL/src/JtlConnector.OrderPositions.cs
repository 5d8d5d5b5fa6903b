/*
 * Turns the items of a shop order into positions of an existing order in the JTL Wawi database and
 * reads paid and shipping state back for the shop. ProcessArtikel resolves the matching Wawi
 * article and settles its tax rate and position type. It then hands off to CreateBestellPos, which
 * fills a TAuftragPosition with name, unit, note, net price and tax key, stores it through a
 * stored procedure and, for bill-of-materials articles, adds one child position per component. The
 * ref pos counter is passed through every call so that all positions of one order get consecutive
 * sort numbers. GetBezahlt and GetLogistikerVersand report order state from the Wawi back to the
 * shop side.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Draderel.Utils;
using Draderel.Wawi.CYLATRO.NewTable;
using TSteuersatz = Draderel.Wawi.JTL.NewTable.TSteuersatz;
using TVersand = Draderel.Wawi.JTL.NewTable.TVersand;

namespace Draderel.Wawi.JTL; 


public partial class JtlConnector {
    #region Methods

    /// <summary>
    /// Fills the article and shipping weights from the Wawi article. It looks up the first
    /// VakoArtikel's WawiId first, logs any lookup error only at verbose level, then falls back to
    /// the article's own WawiId. If neither is found, both weights keep their previous values.
    /// </summary>
    private static void LoadArtikelWeights(DatabaseConnector wawi, UShop shop, Artikel artikel,
        ShopSettings shopSettings) {
        TArtikel.LoadMapping(wawi, shop, artikel, shopSettings);
        TArtikel tArtikel = null;
        if (artikel.VakoArtikel.Count > 0)
            try {
                tArtikel = TArtikel.GetById(wawi, artikel.VakoArtikel[0].WawiId);
            }
            catch (Exception e) {
                Log.Verbose(e);
            }

        if (tArtikel == null)
            tArtikel = TArtikel.GetById(wawi, artikel.WawiId);

        if (tArtikel == null) return;

        artikel.ArtikelGewicht = (float)tArtikel.ArtGewicht;
        artikel.VersandGewicht = (float)tArtikel.Gewicht;
    }

    /// <summary>
    /// Creates the order position or positions for one shop item and stores the new position id in
    /// AuftragsPositionId. It throws if artikel or bestellung is null, the order id is negative, or
    /// no order with that id exists. When a position is created, pos is advanced by one plus one
    /// per bill-of-materials component.
    /// </summary>
    private void ProcessArtikel(DatabaseConnector wawi, UShop shop, Artikel artikel, long tBestellungId, Land lieferland,
        Land versandland, ref int pos, ShopSettings shopSettings, Bestellung bestellung, int firma, int spracheId,
        decimal faktor, bool istUstIdNrVorhanden) {
        if (artikel == null)
            throw new ArgumentNullException(nameof(artikel));

        if (bestellung == null)
            throw new ArgumentNullException(nameof(bestellung));

        if (tBestellungId < 0)
            throw new ArgumentNullException(nameof(tBestellungId));

        if (TAuftrag.GetById(wawi, tBestellungId, true) == null)
            throw new ArgumentNullException("tAuftrag");

        // Mapping is skipped for these types, so the lookup below works with whatever WawiId the
        // item already carries.
        if ((int)artikel.ArtikelType >= 9) // types from 9 on stehen für additional positions (Geschenkverpackung, Gebühr, Zuschläge, Kupon, Gutschein, Zahlungsart, etc.)
            Log.Info(
                "Skip load artikel mapping, because artikel is additional position (for example: Geschenkverpackung, Gebühr, Zuschläge, Kupon, Gutschein, Zahlungsart, etc.)");
        else
            TArtikel.LoadMapping(wawi, shop, artikel, shopSettings);

        Log.ReleaseVerbose("processing article");

        TArtikel tArtikel = null;
        // The first VakoArtikel entry takes precedence over the item's own WawiId; a failing
        // lookup only falls through to the next attempt.
        if (artikel.VakoArtikel.Count > 0)
            try {
                tArtikel = TArtikel.GetById(wawi, artikel.VakoArtikel[0].WawiId);
            }
            catch (Exception e) {
                Log.Verbose(e);
            }

        // Items without a positive WawiId skip the lookup and end up in the free-position branch
        // further down.
        if (tArtikel == null && artikel.WawiId > 0)
            tArtikel = TArtikel.GetById(wawi, artikel.WawiId);

        if (tArtikel != null) {
            Log.ReleaseVerbose("found article by kArtikel");
            // Keeps the rate sent by the shop so it can be restored when the Wawi lookup fails or
            // must not win.
            var defaultMwSt = artikel.MwSt;
            try {
                artikel.MwSt =
                    TArtikel.GetSteuer(wawi, shop, lieferland, versandland, artikel,
                        firma); // hole steuer von jtl am besten, gutscheine ignorieren globale steuer und verwenden artikel id zur bestimmung
            }
            catch (Exception e) {
                Log.Warning("Exception on getting steuer");
                Log.Warning(e, Shop);
                artikel.MwSt = defaultMwSt;
            }

            // For externally invoiced orders, a defined shop rate overrides the rate from the
            // Wawi.
            if (defaultMwSt != Steuer.Undefined && bestellung.IsExterneRechnung)
                artikel.MwSt = defaultMwSt;

            // An undefined Wawi rate falls back to the shop rate, and VR_PAY orders always use the
            // shop rate.
            if (artikel.MwSt == Steuer.Undefined || bestellung.Shop.Marketplace == Marketplaces.VR_PAY)
                artikel.MwSt = defaultMwSt;

            // The Wawi barcode is used only when the shop sent no EAN.
            if (artikel.Ean.IsNullOrEmpty())
                artikel.Ean = tArtikel.Barcode;

            // VaterArtikel 0 means the article has no parent. It is then only booked if it belongs
            // to no configurator group.
            if (tArtikel.VaterArtikel == 0) {
                if (!TArtikelkonfiggruppe.ExistsAnyByArtikelId(wawi, tArtikel.Id)) {
                    Log.ReleaseVerbose("article is normal article");
                    // Only UNDEFINED or Artikelvariante are normalized; any other explicit type
                    // sent by the shop is kept.
                    if (artikel.ArtikelType == BestellposType.UNDEFINED ||
                        artikel.ArtikelType == BestellposType.Artikelvariante)
                        artikel.ArtikelType = BestellposType.Artikelvariante; // has no vater artikel, is no variant, is no konfi artikel => is normal artikel
                    var kBestellPos = CreateBestellPos(wawi, artikel, tArtikel, tBestellungId, shop, lieferland,
                        versandland, firma, shopSettings, spracheId, faktor, istUstIdNrVorhanden, ref pos);
                    artikel.AuftragsPositionId = kBestellPos;
                    // Order attributes are only written for VakoArtikel items whose position was
                    // created, since CreateBestellPos returns -1 on failure.
                    var vako = artikel as VakoArtikel;
                    if (vako != null && kBestellPos > 0)
                        AddBestellEigenschaften(wawi, vako, kBestellPos); // add all bestellattribute
                }
                else {
                    // No position is created for configurator products, and AuftragsPositionId is
                    // left as it was.
                    Log.Warning("product is konfigurator product and unicorn is not supporting konfigurator product!");
                }
            }
            else {
                Log.ReleaseVerbose("article is variant / variantcombination");
                if (artikel.ArtikelType == BestellposType.UNDEFINED ||
                    artikel.ArtikelType == BestellposType.Artikelvariante)
                    artikel.ArtikelType = BestellposType.Artikelvariante; // has vater artikel => is variant
                var kBestellPos = CreateBestellPos(wawi, artikel, tArtikel, tBestellungId, shop, lieferland, versandland,
                    firma, shopSettings, spracheId, faktor, istUstIdNrVorhanden, ref pos);
                artikel.AuftragsPositionId = kBestellPos;
            }
        }

        // Reached when no Wawi article exists, so the item is booked as a free position that is
        // not linked to any article.
        if (tArtikel == null) {
            Log.ReleaseVerbose("no kArtikel found, create freiposition");
            var defaultMwSt = artikel.MwSt;
            try {
                artikel.MwSt =
                    TArtikel.GetSteuer(wawi, shop, lieferland, versandland, artikel,
                        firma); // hole steuer von jtl am besten, gutscheine ignorieren globale steuer und verwenden artikel id zur bestimmung
            }
            catch (Exception e) {
                Log.Warning("Exception on getting steuer");
                Log.Warning(e, Shop);
                artikel.MwSt = defaultMwSt;
            }

            if (defaultMwSt != Steuer.Undefined && bestellung.IsExterneRechnung)
                artikel.MwSt = defaultMwSt;

            if (artikel.MwSt == Steuer.Undefined)
                artikel.MwSt = defaultMwSt;

            tArtikel = new TArtikel {
                ArtNr = artikel.ArtikelNummer ?? "unknown"
            };
            tArtikel.Id = 0; // mache artikelpos Freipos
            // A free position cannot be a variant, so this type is reset to UNDEFINED.
            if (artikel.ArtikelType == BestellposType.Artikelvariante)
                artikel.ArtikelType = BestellposType.UNDEFINED;
            var kBestellPos = CreateBestellPos(wawi, artikel, tArtikel, tBestellungId, shop, lieferland, versandland,
                firma, shopSettings, spracheId, faktor, istUstIdNrVorhanden, ref pos);
            artikel.AuftragsPositionId = kBestellPos;
        }
    }

    /// <summary>
    /// Builds one order position, stores it and returns its id. On a failed insert it returns -1
    /// and sets AuftragsPositionId to -1. Sort takes pos and then increments it, once for the
    /// position and once for each component.
    /// </summary>
    private long CreateBestellPos(DatabaseConnector wawi, Artikel artikel, TArtikel tArtikel, long tBestellungId,
        UShop shop, Land lieferland, Land versandland, int firma, ShopSettings shopSettings, int spracheId,
        decimal faktor, bool istUstIdNrVorhanden, ref int pos) {
        if (artikel == null)
            throw new ArgumentNullException(nameof(artikel));

        if (tArtikel == null)
            throw new ArgumentNullException(nameof(tArtikel));

        if (tBestellungId < 0)
            throw new ArgumentNullException(nameof(tBestellungId));

        if (artikel.WawiId <= 0 && tArtikel == null && artikel.ArtikelType == BestellposType.Artikelvariante)
            artikel.ArtikelType = BestellposType.UNDEFINED;

        var tAuftrag = TAuftrag.GetById(wawi, tBestellungId, true);
        if (tAuftrag == null)
            throw new ArgumentNullException(nameof(tAuftrag));

        Log.ReleaseVerbose("Create bestellpos: {0} (ArtNr: {1}, kArtikel: {2})", artikel.Name ?? "unknown",
            tArtikel.ArtNr, tArtikel.Id);

        // The name is resolved in this order: Wawi name by the item's WawiId, unless it is empty,
        // "unknown" or contains "Uni2Raw-"; then the standard-article view by tArtikel.Id; then
        // ManualName, which overrides both. The item's own Name is used only if everything else is
        // empty.
        var name = string.Empty;
        try {
            var tmpName = TArtikel.GetName(artikel.WawiId, wawi, shopSettings);
            if (TextUtils.HasContent(tmpName) && (tmpName.Equals("unknown") == false) && tmpName.Contains("Uni2Raw-") == false)
                name = tmpName;
        }
        catch (Exception e) {
            Log.Warning(e);
        }

        if (name.HasContent() == false)
            try {
                var vStandardArtikel = VStandardArtikel.GetFromWawiIdSingle(wawi, tArtikel.Id);
                if (vStandardArtikel != null)
                    name = vStandardArtikel.Name;
            }
            catch (Exception e) {
                Log.Warning(e);
            }

        if (artikel.ManualName.HasContent())
            name = artikel.ManualName;

        // A missing tax class (0 or less) defaults to class 1. The same value is used for the
        // tax-key lookup below.
        var steuerKlasse = tArtikel.Steuerklasse > 0 ? tArtikel.Steuerklasse : 1;
        // VKNetto starts as a negated net at the full German rate and is recalculated further
        // down. Anzahl below 0.0001 becomes 1, so a quantity of 0 or -2 is booked as 1.
        var newAuftragpos = new TAuftragPosition {
            Artikel = (int)tArtikel.Id,
            Auftrag = (int)tAuftrag.Id,
            VKNetto = -1 * Steuer.CalcNetto(artikel.Preis, Steuer.UStDeVoll.Satz),
            MwSt = Steuer.UStDeVoll.Satz,
            Anzahl = artikel.Menge < 0.0001M ? 1 : artikel.Menge,
            Name = name.WithFallback(artikel.Name),
            Rabatt = artikel.Rabatt,
            ArtNr = tArtikel.ArtNr,
            Type = artikel.ArtikelType,
            Sort = pos++,
            NameStandard = name.WithFallback(artikel.Name),
            HatUpload = 0,
            KonfigVater = null,
            Konfigitem = null,
            EKNetto = tArtikel.EKNetto,
            Reserviert = 1,
            Steuerklasse = steuerKlasse,
            Einheit = string.Empty,
            AuftragStueckliste = null,
            EbayTransaction = null,
            Faktor = faktor,
            Steuerschluessel = 1,
            WertNettoGesamtFixiert = null,
            WertBruttoGesamtFixiert = null,
            Hinweis = artikel.Hinweis ?? string.Empty
        };

        // A unit name is set only when the article has a sales unit and that unit has a non-empty
        // name in the requested language.
        if (tArtikel.VerkaufsEinheit > 0) {
            var einheitName = TEinheitSprache.GetNameById(wawi, tArtikel.VerkaufsEinheit, spracheId);
            if (einheitName.HasContent())
                newAuftragpos.Einheit = einheitName;
        }

        // The expected delivery date in dd.MM.yyyy form is appended to an existing note after " /
        // ", or becomes the whole note.
        if (artikel.ErwartetesZustelldatum != null) {
            var ezInfo = "Erwartetes Zustelldatum: " + artikel.ErwartetesZustelldatum?.ToString("dd.MM.yyyy");
            if (newAuftragpos.Hinweis.HasContent())
                newAuftragpos.Hinweis += " / " + ezInfo;
            else
                newAuftragpos.Hinweis = ezInfo;
        }

        // The note is cut to 2000 characters after the date has been appended, so the date can be
        // cut off a long note.
        if (newAuftragpos.Hinweis.HasContent())
            newAuftragpos.Hinweis = newAuftragpos.Hinweis.Cut(2000);

        try {
            // Only real Wawi articles get their modification time updated; a failed save is caught
            // by DoCatched.
            if (tArtikel.Id > 0) {
                tArtikel.Mod = DateTime.Now;
                ExceptionUtils.DoCatched(() => wawi.Save(tArtikel));
            }

            // The rate is the item's MwSt if defined. Otherwise it is the Wawi zone rate when the
            // article has a tax class, and the full German rate as the last fallback.
            if (artikel.MwSt != Steuer.Undefined)
                newAuftragpos.MwSt = artikel.MwSt.Satz;
            else {
                decimal? zoneSteuer = null;
                if (tArtikel.Steuerklasse > 0)
                    try {
                        var tmpsteuer = TArtikel.GetSteuer(wawi, shop, lieferland, versandland, artikel, firma);
                        artikel.MwSt = tmpsteuer;
                        zoneSteuer = tmpsteuer.Satz;
                    }
                    catch (Exception e) {
                        Log.Warning("Exception on getting tSteuersatz:");
                        Log.Warning(e, Shop);
                    }

                newAuftragpos.MwSt = zoneSteuer ?? Steuer.UStDeVoll.Satz;
            }

            // The net price is derived from the gross Preis using the final rate. If anything
            // above throws, the negative placeholder from the initializer stays.
            newAuftragpos.VKNetto = Steuer.CalcNetto(artikel.Preis, newAuftragpos.MwSt);
        }
        catch (Exception e) {
            Log.Warning("Exception on setting tBestellpos.MwSt and/or tBestellpos.VkNetto");
            Log.Warning(e, Shop);
        }

        // Outside the EU the position counts as export; inside the EU a VAT id makes it an
        // intra-community supply; otherwise it is taxable. ReverseCharge is never chosen here, so
        // its flag below is always false.
        var ustFrei = UStFrei.NichtUstFrei;
        if (!lieferland.Eu)
            ustFrei = UStFrei.AusserhalbEu;
        else if (lieferland.Eu & istUstIdNrVorhanden)
            ustFrei = UStFrei.Igl;

        // set default to 1, incase of JTL Wawi limit lists of steuerschlussel
        int? steuerschluessel = 1;
        // If the lookup throws, the tax key stays 1. The resulting key is also reused for every
        // bill-of-materials component.
        try {
            // get right steuerschlüssel 
            var kSteuerZone = TArtikel.GetSteuerZoneNew(wawi, firma, lieferland);
            // hole schlüssel (ok)
            steuerschluessel = TSteuersatz.GetSteuerschlüssel(wawi, kSteuerZone, steuerKlasse,
                ustFrei == UStFrei.Igl, ustFrei == UStFrei.AusserhalbEu, ustFrei == UStFrei.ReverseCharge);
            newAuftragpos.Steuerschluessel = steuerschluessel;
        }
        catch (Exception e) { Log.Warning(e); }

        // BestellPos anlegen
        try {
            // The parent is created with false, components with true. If the parent fails, the
            // method returns before any components are created.
            Procedures.Wawi.AuftragPositionAnlegen(wawi, newAuftragpos, false);
            Log.ReleaseVerbose(
                $" {newAuftragpos.Name} (netto: {newAuftragpos.VKNetto:F} €) angelegt");
        }
        catch (Exception e) {
            Log.Warning("Exception on creating bestellpos (on calling procedure BestellposAnlegen):");
            Log.Warning(e, Shop);
            artikel.AuftragsPositionId = -1;
            return -1;
        }

        // Falls Artikel eine Stückliste ist, Stücklisteninhalt anlegen

        if (tArtikel.Id > 0 && tArtikel.Stueckliste > 0) {
            try {
                Log.Info("{0} is a Stückliste. Id: {1}", tArtikel.Id, tArtikel.Stueckliste);

                // The parent points at its own new id as bill-of-materials head, and each
                // component position refers to that same id.
                newAuftragpos.AuftragStueckliste = (int)newAuftragpos.Id;
                Procedures.Wawi.AuftragPositionAendern(wawi, newAuftragpos);

                // Each component becomes a zero-priced, zero-rate position. Its name and article
                // number fall back to "unknown" and its tax class defaults to 1.
                foreach (var stkPos in TStueckliste.GetByStuecklisteId(wawi, tArtikel.Stueckliste)) {
                    // AuftragPosition für Stückliste anlegen
                    var newChildId = stkPos.Artikel;
                    var newChildArtNr = TArtikel.GetArtNrById(wawi, newChildId) ?? "unknown";
                    var newChildName = TArtikelBeschreibung.GetFirstNameByArtikelId(wawi, newChildId) ?? "unknown";
                    var newChildUnit = TArtikel.GetVerkaufseinheitById(wawi, newChildId);
                    var newChildSteuerkasse = TArtikel.GetSteuerklasseById(wawi, newChildId);
                    var childSteuerklasse = newChildSteuerkasse > 0 ? newChildSteuerkasse : 1;
                    var newAuftragposDetail = new TAuftragPosition {
                        Artikel = stkPos.Artikel,
                        Auftrag = (int)tAuftrag.Id,
                        VKNetto = 0,
                        MwSt = 0,
                        Anzahl = stkPos.Anzahl * artikel.Menge < 0.0001M ? 1 : stkPos.Anzahl * artikel.Menge,
                        Name = newChildName,
                        Rabatt = 0,
                        ArtNr = newChildArtNr,
                        Type = BestellposType.Artikelvariante,
                        Sort = pos++,
                        NameStandard = newChildName,
                        HatUpload = 0,
                        KonfigVater = null,
                        Konfigitem = null,
                        EKNetto = 0,
                        Reserviert = 1,
                        Steuerklasse = childSteuerklasse,
                        Einheit = string.Empty,
                        AuftragStueckliste = Convert.ToInt32(newAuftragpos.Id),
                        EbayTransaction = null,
                        Faktor = faktor,
                        Steuerschluessel = steuerschluessel,
                        WertNettoGesamtFixiert = null,
                        WertBruttoGesamtFixiert = null,
                        Hinweis = string.Empty
                    };

                    if (newChildUnit is > 0) {
                        var einheitChildName =
                            TEinheitSprache.GetNameById(wawi, newChildUnit.Value, spracheId);
                        if (einheitChildName.HasContent())
                            newAuftragposDetail.Einheit = einheitChildName;
                    }

                    Log.Info(
                        "Insert AuftragStücklistenPos with AuftragPosition: {0}, Stückliste: {1}, Artikel: {2}, Anzahl {3}",
                        newAuftragposDetail.Artikel, newAuftragposDetail.AuftragStueckliste,
                        newAuftragposDetail.Name, newAuftragposDetail.Anzahl);

                    // A failing component is logged and the loop goes on with the next one.
                    try {
                        Procedures.Wawi.AuftragPositionAnlegen(wawi, newAuftragposDetail, true);
                    }
                    catch (Exception e) {
                        Log.Warning(e, Shop);
                    }
                }

                try {
                    // Reservations for the whole order are rebuilt once after all components have
                    // been added.
                    Procedures.Wawi.ReservierungInitialisieren(wawi, tAuftrag);
                }
                catch (Exception e) {
                    Log.Warning(e, Shop);
                }
            }
            catch (Exception e) {
                Log.Warning("Exception on create Stueckliste:");
                Log.Warning(e, Shop);
            }
        }

        tAuftrag.KomplettAusgeliefert = false;

        // The parent position is written once more at the end; an exception here is caught by
        // DoCatched.
        ExceptionUtils.DoCatched(
            () =>
            Procedures.Wawi.AuftragPositionAendern(wawi, newAuftragpos),
            true
        );

        Log.Info(
            "Created Bestellpos " + artikel.Name + "(" + artikel.Menge + ")");

        artikel.AuftragsPositionId = newAuftragpos.Id;

        return newAuftragpos.Id;
    }

    /// <summary>
    /// Writes one position attribute row for each selected property of the item. Names come from
    /// the Wawi when both the property and its value exist there, and from the shop data otherwise.
    /// The surcharge is always taken from the shop value, and extra weight is always 0.
    /// </summary>
    private static void AddBestellEigenschaften(DatabaseConnector wawi, VakoArtikel vako, long bestellposId) {
        foreach (WertEigenschaft wertEigenschaft in vako.Eigenschaften) {
            var tEigenschaft = TEigenschaft.GetById(wawi, wertEigenschaft.WawiId);
            var tWert = TEigenschaftwert.GetById(wawi, wertEigenschaft.Wert.WawiId);
            TAuftragPositionEigenschaft positionEigenschaft;

            if (tEigenschaft != null && tWert != null) {
                var eigenschaftBase = tEigenschaft.Convert(wawi);
                var wert = tWert.Convert(wawi);

                positionEigenschaft = new TAuftragPositionEigenschaft {
                    Eigenschaft = (int)wertEigenschaft.WawiId,
                    EigenschaftWert = (int)wertEigenschaft.Wert.WawiId,
                    Name = eigenschaftBase.Name,
                    Wert = wert.Wert,
                    AuftragPosition = (int)bestellposId,
                    AufpreisNetto = wertEigenschaft.Wert.Aufpreis, // hack: user can not choose aufpreis netto(weil pos in new wawi)
                    Zusatzgewicht = 0M
                };
            }
            else {
                positionEigenschaft = new TAuftragPositionEigenschaft {
                    Eigenschaft = (int)wertEigenschaft.WawiId,
                    EigenschaftWert = (int)wertEigenschaft.Wert.WawiId,
                    Name = wertEigenschaft.Name,
                    Wert = wertEigenschaft.Wert.Wert,
                    AuftragPosition = (int)bestellposId,
                    AufpreisNetto = wertEigenschaft.Wert.Aufpreis, // hack: user can not choose aufpreis netto(weil pos in new wawi)
                    Zusatzgewicht = 0M
                };
            }

            wawi.Insert(positionEigenschaft);
        }
    }

    private static void AddKonfigArtikel(DatabaseConnector wawi,
        TArtikel vaterArtikel, VakoArtikel vakoArtikel, long bestellId, Artikel artikel, UShop shop, Land lieferland,
        Land versandland, int firma, ref int pos) {
    }

    private static void CreateKindBestellPos(DatabaseConnector wawi, VakoArtikel vakoArtikel, long bestellId,
        ref int pos, int i, string unique, bool last, UShop shop, Land lieferland, Land versandland, int firma,
        ref decimal sum) {
    }

    /// <summary>
    /// Draws 10-letter strings until one is not used by any existing TBestellpos.
    /// </summary>
    private static string CreateUnique(DatabaseConnector wawi) {
        var str = ShuffleUnique(10);
        while (TBestellpos.ExistsAnyByUnique(wawi, str)) str = ShuffleUnique(10);

        return str;
    }

    private static string ShuffleUnique(int count) {
        var random = new Random();
        var builder = new StringBuilder();

        // 65 plus a value from 0 to 25 gives a character from 'A' to 'Z'.
        for (var i = 0; i < count; i++) builder.Append((char)(65 + random.Next(26)));

        return builder.ToString();
    }

    /// <summary>
    /// Converts the currency to its ISO code through WaehrungsUtil.
    /// </summary>
    private static string MapWaehrung(Waehrung waehrung) =>
        WaehrungsUtil.ToIso(waehrung);

    /// <summary>
    /// Lists orders that are paid in the Wawi among those the shop connector reports as paid. Each
    /// result carries only the marketplace order id.
    /// </summary>
    public virtual List<BestellungsInfo> GetBezahlt(DatabaseConnector wawi, DatabaseConnector unicorn) {
        var results = new List<BestellungsInfo>();

        var bezahlteBestellungen = UBestellung.GetBezahlt(unicorn, Shop);

        foreach (var uBestellung in bezahlteBestellungen) {
            // Orders older than three months are skipped; orders without an order date are still
            // checked.
            if (uBestellung.OrderDate != null && uBestellung.OrderDate < DateTime.Now.AddMonths(-3))
                continue;

            var bezahlt = new BestellungsInfo(new Bestellung {
                ShopId = uBestellung.MarketplaceOrderId
            });

            var auftrag = TAuftrag.GetById(wawi, uBestellung.WawiOrderId);
            if (auftrag == null) {
                try {
                    // If the order id no longer exists, the merge log is asked for the id of the
                    // order it was merged into.
                    var orderId = TAuftragMergeLog.GetNewWawiOrderId(wawi, uBestellung.WawiOrderId);
                    if (orderId > 0)
                        auftrag = TAuftrag.GetById(wawi, orderId);
                }
                catch (Exception ex) { Log.ReleaseVerbose(ex); }
            }

            if (auftrag != null) {
                var eckdaten = TAuftragEckdaten.GetById(wawi, auftrag.Id);
                // An order is reported only when its key data carry a paid value.
                if (eckdaten?.Bezahlt != null)
                    results.Add(bezahlt);
            }
        }

        return results;
    }

    /// <summary>
    /// Fully delegates to TVersand for shipments that have no tracking id yet, filtered by the
    /// tax-relevant country.
    /// </summary>
    public virtual List<BestellVersandInfo> GetLogistikerVersand(DatabaseConnector wawi, DatabaseConnector unicorn,Land steuerRelevantesLand) => TVersand.GetNonTrackingIdBestellVersandInfos(wawi, unicorn, Shop, steuerRelevantesLand);
    #endregion
}
