using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Logistican.shipcloud;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using NewTable = Draderel.Wawi.JTL.NewTable;

namespace Draderel.Logistican
{
    /// <summary>
    /// Base of the shipping-label services (shipcloud). DoWork runs the whole job for one new
    /// shipment of the merchandise-management system: read the delivery note into a LabelInfo, let
    /// the user check it in the label wizard, have the service create the label (CreateLabel),
    /// order the pickup (RequestPickup), keep the label in tLabel and print it. The steps show in
    /// FormApiCommunication.
    /// </summary>
    public abstract class LogisticanConnector
    {
        protected LogisticanConnector(UShop shop, Enums.Features feature)
        {
            Shop = shop;
            Feature = feature;
        }

        public UShop Shop { get; }

        public Enums.Features Feature { get; }

        protected ShopSettings ShopSettings { get; private set; }

        public virtual void OnCreate()
        {
            // ShopSettings stays null until this runs; DoWork and StoreLabel read
            // ShopSettings.JtlAccess, so OnCreate has to be called first.
            DatabaseConnector.DoWith(unicorn => { ShopSettings = ShopSettings.Load(unicorn, Shop); }, new UnicornLogin());
        }

        public abstract List<long> GetAllowedVersandarten();

        public abstract List<ILogistiker> SupportedLogistikers();

        public abstract bool CheckCredentials(object credentials);

        public abstract void GetCarriers(Action<List<ILogistiker>> onSuccess, Action<List<ItemError>> onError);

        public abstract void RequestPickup(DateTime? day, LabelInfo labelInfo, Action<LabelInfo> onSuccess, Action<List<ItemError>> onError);

        public abstract void CreateLabel(LabelInfo labelInfo, Action<LabelInfo> onSuccess, Action<List<ItemError>> onError);

        /// <summary>
        /// Handles one shipment. Labels already printed, aborted or failed are left alone; one in
        /// process elsewhere gives LabelAlreadyInProcess. Every failure ends in onError, which marks
        /// the label; a closed wizard marks it aborted.
        /// </summary>
        public void DoWork(VersandInfo versandInfo, Action<object> onSuccess, Action<List<ItemError>> onError)
        {
            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                // These states return without calling onSuccess or onError.
                if (ULabel.IsPrinted(unicorn, Shop, versandInfo.WawiId) || ULabel.IsAborted(unicorn, Shop, versandInfo.WawiId) || ULabel.IsError(unicorn, Shop, versandInfo.WawiId))
                {
                    return;
                }
                if (ULabel.IsInProcess(unicorn, Shop, versandInfo.WawiId))
                {
                    onError(new List<ItemError> { ItemError.Logistican.LabelAlreadyInProcess });
                    return;
                }

                LabelInfo labelInfo;
                List<ItemError> errors = new List<ItemError>();
                using (var wawi = new DatabaseConnector(ShopSettings.JtlAccess))
                {
                    labelInfo = ReadLabelInfo(wawi, versandInfo, errors);
                }
                // A null result means errors holds the reason; the label state has not been
                // touched yet.
                if (labelInfo == null)
                {
                    onError(errors);
                    return;
                }

                // Marked before the wizard opens, so another run for the same shipment sees it in
                // process while the user is still checking.
                ULabel.SetInProcess(unicorn, Shop, versandInfo.WawiId, labelInfo.LieferscheinNr);
                // A closed wizard counts as success for the caller, not an error.
                if (!FormLogistican.ShowWizard(labelInfo))
                {
                    ULabel.SetAbort(unicorn, Shop, versandInfo.WawiId);
                    onSuccess(labelInfo);
                    return;
                }

                FormApiCommunication.ShowForm();
                try
                {
                    FormApiCommunication.SetSendState(ActionState.Wait);
                    List<ItemError> failure = null;
                    // Failure is checked right after the call, so this only works when CreateLabel
                    // reports back before it returns.
                    CreateLabel(labelInfo, info => FormApiCommunication.SetSendState(ActionState.Success), err => failure = err);
                    if (failure != null)
                    {
                        FormApiCommunication.SetSendState(ActionState.Fail);
                        onError(failure);
                        return;
                    }

                    FormApiCommunication.SetReceiveState(ActionState.Wait);
                    // Always the next calendar day.
                    RequestPickup(DateTime.Today.AddDays(1), labelInfo, info => FormApiCommunication.SetReceiveState(ActionState.Success), err =>
                    {
                        // A missed pickup order does not stop the label: the carrier can still
                        // be handed the parcel.
                        Log.Warning("Pickup for {0} not ordered: {1}", labelInfo.LieferscheinNr, string.Join(", ", err.Select(e => e.Message)));
                        FormApiCommunication.SetReceiveState(ActionState.Fail);
                    });

                    FormApiCommunication.SetImportState(ActionState.Wait);
                    var label = StoreLabel(unicorn, labelInfo);
                    FormApiCommunication.SetImportState(ActionState.Success);

                    FormApiCommunication.SetPrintState(ActionState.Wait);
                    var pdfPath = UnicornEnvironment.GenerateUnicornTempFile("pdf");
                    System.IO.File.WriteAllBytes(pdfPath, label);
                    PdfUtils.Print(pdfPath);
                    FormApiCommunication.SetPrintState(ActionState.Success);

                    onSuccess(labelInfo);
                }
                catch (Exception ex)
                {
                    // Download, database, file and print errors all end here; onError gets only
                    // the message.
                    Log.Warning(ex);
                    onError(new ItemError(ex.Message).ToList());
                }
                finally
                {
                    // Runs on every path, including the early return after a failed CreateLabel.
                    FormApiCommunication.CloseForm();
                }
            }
        }

        /// <summary>
        /// Downloads the label the service made, keeps it in tLabel and writes its tracking number
        /// to the shipment in the ERP.
        /// </summary>
        public byte[] StoreLabel(DatabaseConnector unicorn, LabelInfo labelInfo)
        {
            byte[] label;
            // A failed download throws and reaches the catch in DoWork.
            using (var client = new WebClient { Proxy = ProxyUtils.DefaultProxy })
            {
                label = client.DownloadData(labelInfo.LabelUrl);
            }
            // The label is kept before the tracking number is written, so a failing ERP update
            // leaves a stored label without an IdentCode.
            ULabel.SetPrint(unicorn, Shop, labelInfo.WawiId, label);
            using (var wawi = new DatabaseConnector(ShopSettings.JtlAccess))
            {
                var tVersand = NewTable.TVersand.GetById(wawi, labelInfo.WawiId, true);
                tVersand.IdentCode = labelInfo.TrackingId;
                wawi.Update(tVersand).Execute();
            }
            return label;
        }

        /// <summary>
        /// Reads the shipment's delivery note, order and articles. Null, with the reason added to
        /// errors, when a part is missing or the carrier is not one this service may use.
        /// </summary>
        protected virtual LabelInfo ReadLabelInfo(DatabaseConnector wawi, VersandInfo versandInfo, List<ItemError> errors)
        {
            var tVersand = NewTable.TVersand.GetById(wawi, versandInfo.WawiId, true);
            if (tVersand == null)
            {
                errors.Add(ItemError.Logistican.VersandNotFound);
                return null;
            }

            var tLieferschein = NewTable.TLieferschein.GetById(wawi, tVersand.Lieferschein, true);
            if (tLieferschein == null)
            {
                errors.Add(ItemError.Logistican.LieferscheinNotFound);
                return null;
            }

            // The order is found through the delivery note; a missing id or order both give
            // BestellungNotFound.
            var bestellungId = NewTable.TLieferschein.GetBestellungIdIdById(wawi, tVersand.Lieferschein);
            var tAuftrag = bestellungId.HasValue ? NewTable.TAuftrag.GetById(wawi, bestellungId.Value, false) : null;
            var bestellung = tAuftrag?.ToBestellung(wawi);
            if (bestellung == null)
            {
                errors.Add(ItemError.Logistican.BestellungNotFound);
                return null;
            }
            // The order holds no positions: the delivery note's articles (shipping and vouchers
            // have none) with their order position (name, price) and article (weights).
            foreach (var tLieferscheinPos in NewTable.TLieferscheinPos.GetByLieferscheinId(wawi, tVersand.Lieferschein, true))
            {
                // Lines without an order position or article are skipped, so the label may list
                // fewer articles than the note.
                var position = NewTable.TAuftragPosition.GetById(wawi, tLieferscheinPos.BestellPos);
                var tArtikel = position == null ? null : NewTable.TArtikel.GetById(wawi, position.Artikel, false);
                if (tArtikel != null)
                {
                    bestellung.Artikel.Add(new Artikel { WawiId = tArtikel.Id, ArtikelNummer = position.ArtNr, Name = position.Name, Hersteller = NewTable.THersteller.GetHersteller(wawi, tArtikel.Hersteller), ArtikelGewicht = (float)tArtikel.ArtGewicht, VersandGewicht = (float)tArtikel.Gewicht, Preis = position.VKPreis, Menge = tLieferscheinPos.Anzahl });
                }
            }
            if (bestellung.Lieferanschrift == null)
            {
                errors.Add(ItemError.Logistican.LieferadresseNotFound);
                return null;
            }

            var versandart = wawi.Select<NewTable.TVersandart>().Where(NewTable.TVersandart.Columns.ID, tVersand.VersandArt, false).ExecuteFirst();
            if (versandart == null)
            {
                errors.Add(ItemError.Logistican.VersandArtNotFound);
                return null;
            }

            var logistiker = versandart.GetLogistiker(Shop);
            if (logistiker == null)
            {
                errors.Add(ItemError.Logistican.LogistikerNotFound);
                return null;
            }
            // Matched by Name, case-sensitive.
            if (!SupportedLogistikers().Any(l => l.Name.Equals(logistiker.Name)))
            {
                errors.Add(ItemError.Logistican.LogistikerNotSupported);
                return null;
            }
            var allowed = GetAllowedVersandarten();
            // An empty list allows every shipping method.
            if (allowed.Count > 0 && !allowed.Contains(versandart.Id))
            {
                errors.Add(ItemError.Logistican.LogistikerNotAllowed);
                return null;
            }

            // The reference number repeats the delivery note number. The COD value is always the
            // order total; only IsNachnahme says whether it applies. Weight is scaled by 1000 and
            // rounded to even: 1.2345 gives 1234.5, stored as 1234. Articles with quantity zero or
            // less are left out, and one parcel comes preselected.
            return new LabelInfo
            {
                WawiId = versandInfo.WawiId,
                LieferscheinNr = tLieferschein.LieferscheinNr,
                ReferenzNummer = tLieferschein.LieferscheinNr,
                Logistiker = logistiker,
                Versandart = versandart.Name,
                Lieferanschrift = bestellung.Lieferanschrift,
                HinweisLieferschein = tLieferschein.Hinweis,
                HinweisPaket = versandInfo.Hinweis,
                IsNachnahme = bestellung.Zahlungsart == Zahlungsart.Nachnahme,
                NachnahmeWert = Convert.ToDouble(bestellung.Gesamtkosten),
                NachnahmeWaehrung = bestellung.Waehrung,
                Währung = bestellung.Waehrung,
                Express = versandInfo.Express,
                Weight = Convert.ToInt32(versandInfo.Gewicht * 1000m),
                Articles = bestellung.Artikel.Where(a => a.Menge > 0).Select(a => new LabelArticle { Artikel = a, MaxPossibleAmount = Convert.ToInt32(a.Menge) }).ToList(),
                Parcels = new List<Parcel> { new Parcel { Name = "Standard", Chosen = true } }
            };
        }
    }

    /// <summary>
    /// Makes the label service a logistics shop stands for.
    /// </summary>
    public static class LogisticanConnectors
    {
        public static LogisticanConnector Create(UShop shop)
        {
            // Every other marketplace throws NotSupportedException.
            if (shop.Marketplace == Marketplaces.Shipcloud)
            {
                return new ShipcloudConnector(shop);
            }
            throw new NotSupportedException("No label service for " + shop.Marketplace);
        }
    }
}
