/*
 * Checks the marketplace's orders from the last seven days against the orders already imported
 * into the Wawi, and adds marketplace items that are missing there. Each order's stored check flag
 * decides whether it is examined again. Only orders flagged Unchecked, or with no stored record,
 * are examined. An order that maps to exactly one Wawi order has its positions matched item by
 * item, then is flagged Fixed. Several matching Wawi orders mark it Rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Utils;

namespace Draderel.Scheduler.Tasks
{
  public class TaskSyncBestellungCheck : SyncTask
  {
    private static readonly Type CurrentTaskType = typeof (TaskSyncBestellungCheck);
    private const string CurrentTaskName = "TaskSyncBestellungCheck";

    #region Constructors

    public TaskSyncBestellungCheck(UShop shop, ILogin wawiLogin, ModuloSplit split = null)
      : base(shop, wawiLogin, split)
    {
      // The identifier includes the shop id, so each shop's instance of this task has a distinct
      // name.
      TaskIdentifierName = string.Format("{0}.shop={1}", CurrentTaskName, shop.Id);
    }

    #endregion Constructors

    #region DoWork

    protected override int DoWork()
    {
      if(MarketplaceConnector.Supports(Features.TaskSySBestellungOldCheck)) return 0;

      var shop = MarketplaceConnector.Shop;
      var shopset = ShopSettings.Load(Unicorn, shop);

      // Both settings must be enabled for the check to run.
      if(!shopset.SyncBestellungen) return 0;

      if(!shopset.CheckBestellungen) return 0;

      var marketplace = shop.Marketplace.ToString();

      var bestellungen = MarketplaceConnector.Bestellungen;
      // Shuffling changes the order in which orders are processed from run to run.
      bestellungen.Shuffle();

      // Shipping-method names from the Wawi are used below to recognise shipping positions that
      // should not be matched.
      var versandnamen = Wawi.Select<TVersandart>().Execute().ConvertAll(x => x.Name);

      // Orders without an order date are still checked. Dated orders must be newer than seven days
      // before now.
      var oldestDateTimeToCheck = DateTime.Now.AddDays(-7);

      foreach(var best in bestellungen.Where(x=> x != null && (x.Bestelldatum == null || x.Bestelldatum > oldestDateTimeToCheck)))
      {
        // If no stored record exists, this initial value is never persisted, because every update
        // below requires bestTable.
        var checkFlag = UBestellung.CheckFlags.Rejected;

        // The lookup falls back from the shop id to the order number.
        var bestTable = UBestellung.GetByShopId(Unicorn,
          shop, best) ?? UBestellung.GetByOrderNumber(Unicorn, shop, best);

        if(bestTable != null)
        {
          checkFlag = bestTable.CheckFlag;

          switch(checkFlag)
          {
            case UBestellung.CheckFlags.Fixed:
            case UBestellung.CheckFlags.Orginal:
            case UBestellung.CheckFlags.Rejected:
              continue;
            case UBestellung.CheckFlags.Unchecked:
              // mache einen neuen check
              break;
          }
        }

        var existingTBestellungs = TAuftrag.GetAllByShopId(Wawi, Unicorn, shop,
          best, marketplace);

        // An order not yet imported into the Wawi is left alone.
        if(existingTBestellungs == null || existingTBestellungs.Count == 0)
          continue;

        if(existingTBestellungs.Count > 1)
        {
          checkFlag = UBestellung.CheckFlags.Rejected;

          if(bestTable != null)
          {
            if(bestTable.CheckFlag != checkFlag)
            {
              bestTable.CheckFlag = checkFlag;
              Unicorn.Update(bestTable).Execute();
            }
          }

        }
        else if(existingTBestellungs.Count == 1)
        {
          // When a record exists, Orginal is written first and then overwritten with Fixed at the
          // end of this branch, so Fixed is the final stored state.
          checkFlag = UBestellung.CheckFlags.Orginal;

          if(bestTable != null)
          {
            if(bestTable.CheckFlag != checkFlag)
            {
              bestTable.CheckFlag = checkFlag;
              Unicorn.Update(bestTable).Execute();
            }
          }

          var tbestellung = existingTBestellungs[0];

          var bestPosSearchList = new List<TAuftragPosition>();

          var bestellpos = TAuftragPosition.GetByBestellungId(Wawi,
            tbestellung.Id, false, false, false);

          // The position count is passed by ref to AddBestellPos, so that call can update it when
          // it adds positions.
          var maxBestPosId = bestellpos.Count;

          foreach(var bpos in bestellpos)
          {
            // Positions with a zero or negative net price are never candidates for matching.
            if(bpos.VKNetto <= 0m)
              continue;

            switch(bpos.Type)
            {
              // Shipping positions named after a known shipping method, and voucher positions
              // named "Coupon", are excluded. Every other type falls through and is added.
              case BestellposType.Versand when versandnamen.Contains(bpos.Name):
              case BestellposType.Gutschein when bpos.Name == "Coupon":
              {
                continue;
              }
            }


            if(Environment.MachineName == "host01.example" && bpos.ArtNr == "A-1324" && bpos.Name == "Flyer Shoperöffnung demoshop.example")
            {
              continue;
            }
           
            bestPosSearchList.Add(bpos);
          }

          foreach(var bestellungMarketplace in best.Artikel)
          {
            var conditionBestpos = new Dictionary<TAuftragPosition, int>();

            foreach(var bPos in bestPosSearchList)
            {
              var bestPosRule = 0;

              if(bestellungMarketplace.ArtikelNummer == bPos.ArtNr)
                bestPosRule += 10;

              if(bestellungMarketplace.Menge == bPos.Anzahl)
              {
                bestPosRule += 10;
              }

              if(bestellungMarketplace.Preis == bPos.VKPreis)
              {
                bestPosRule += 5;
              }

              if(bestellungMarketplace.Name == bPos.Name)
                bestPosRule += 5;

              conditionBestpos.Add(bPos, bestPosRule);
            }

            // Article number and quantity must always match. The search prefers positions that
            // also match both name and price, then name only, then price only. For example, item
            // X, quantity 2, price 9.99 with a different name is found by the third query if a
            // position X/2/9.99 exists.
            var position = bestPosSearchList.FirstOrDefault(x =>
              x.ArtNr == bestellungMarketplace.ArtikelNummer && x.Anzahl == bestellungMarketplace.Menge &&
              x.Name == bestellungMarketplace.Name &&
              x.VKPreis == bestellungMarketplace.Preis)
              ?? bestPosSearchList.FirstOrDefault(x =>
                x.ArtNr == bestellungMarketplace.ArtikelNummer && x.Anzahl == bestellungMarketplace.Menge &&
                x.Name == bestellungMarketplace.Name)
              ?? bestPosSearchList.FirstOrDefault(x =>
                x.ArtNr == bestellungMarketplace.ArtikelNummer && x.Anzahl == bestellungMarketplace.Menge &&
                x.VKPreis == bestellungMarketplace.Preis)
              ?? bestPosSearchList.FirstOrDefault(x =>
                x.ArtNr == bestellungMarketplace.ArtikelNummer && x.Anzahl == bestellungMarketplace.Menge);

            if(position != null)
            {
              // Removing the matched position keeps it from being matched again by a later item
              // with the same article and quantity.
              bestPosSearchList.Remove(position);
            }
            else
            {
              // A marketplace item with no matching Wawi position is added to the Wawi order.
              JtlConnector.AddBestellPos(Wawi, shop, shopset,
                tbestellung.Id, bestellungMarketplace, best, ref maxBestPosId);
            }


          }

          checkFlag = UBestellung.CheckFlags.Fixed;

          if(bestTable != null)
          {
            if(bestTable.CheckFlag != checkFlag)
            {
              bestTable.CheckFlag = checkFlag;
              Unicorn.Update(bestTable).Execute();
            }

          }


        }
      }
      // The method returns 0 on every path, whether or not any order was processed.
      return 0;
    }

    #endregion DoWork

  }
}
