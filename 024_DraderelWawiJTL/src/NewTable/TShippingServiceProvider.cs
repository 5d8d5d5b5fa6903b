using System;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable{
    /// <summary>
/// Liefert alle von der JTL-Wawi unterstützten Versanddienstleister.
/// </summary>
[Serializable]
public sealed class TShippingServiceProvider
    : WawiTable{
    /// <summary>
    /// Spalten der Tabelle
    /// </summary>
    private enum Columns{
        /// <summary>
        /// Private order fixes the indexers 1 to 6 used by the properties below; ID is index 0.
        /// </summary>
        ID,
        ShippingServiceProviderType,
        TrackingServiceProviderType,
        OrderNo,
        Beta,
        Visible,
        Name
    }

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TShippingServiceProvider()
        : base(typeof(Columns)){
    }

    /// <summary>
    /// Der Name der Tabelle in der Wawi-Datenbank.
    /// </summary>
    public override string TableName{ get{ return "tShippingServiceProvider"; } }

    #region Columns

    // --- Zuordnung der Spalten --

    /// <summary>
    /// Die Id des Versanddienstleisters (nShippingServiceProviderType).
    /// </summary>
    public int ShippingServiceProviderType{
        get{ return this.GetValue<int>(1); }
        set{ this[1] = value; }
    }

    /// <summary>
    /// Die Id des Tracking-Versanddienstleisters (nTrackingServiceProviderType).
    /// </summary>
    public int TrackingServiceProviderType{
        get{ return this.GetValue<int>(2); }
        set{ this[2] = value; }
    }

    /// <summary>
    /// Expliziter Sortier-Wert für Anzeigelisten (nOrderNo).
    /// </summary>
    public int OrderNo{
        get{ return this.GetValue<int>(3); }
        set{ this[3] = value; }
    }

    /// <summary>
    /// Versanddienstleister ist unreif (nBeta).
    /// </summary>
    public bool Beta{
        get{ return this.DecodeIntBool(4); }
        set{ this[4] = value; }
    }

    /// <summary>
    /// Versanddienstleister ist sichtbar (nVisible).
    /// </summary>
    public bool Visible{
        get{ return this.DecodeIntBool(5); }
        set{ this[5] = value; }
    }

    /// <summary>
    /// Der Name des Versanddienstleisters (cName).
    /// </summary>
    public string Name{
        get{ return (string) this[6]; }
        set{ this[6] = value; }
    }

    #endregion

    /// <summary>
    /// Registriert die Spalten.
    /// </summary>
    protected override void RegisterColumns(){
        this.RegisterColumn((int) Columns.ID, "kShippingServiceProvider");
        this.RegisterColumn((int) Columns.ShippingServiceProviderType, "nShippingServiceProviderType");
        this.RegisterColumn((int) Columns.TrackingServiceProviderType, "nTrackingServiceProviderType");
        this.RegisterColumn((int) Columns.OrderNo, "nOrderNo");
        this.RegisterColumn((int) Columns.Beta, "nBeta");
        this.RegisterColumn((int) Columns.Visible, "nVisible");
        this.RegisterColumn((int) Columns.Name, "cName");
    }

    /// <summary>
    /// Temporär verwendete Spedition.
    /// </summary>
    private ILogistiker logistiker;

    /// <summary>
    /// Gibt die unterstütze Spedition zurück.
    /// </summary>
    /// <param name="uShop">Der Verweis auf die Shop-Datenbankklasse.</param>
    /// <returns>Die Spedition als ILogistiker-Instanz.</returns>
    public ILogistiker GetLogistiker(UShop uShop){
        // The cached carrier is reused only if it has a name; a nameless instance is resolved
        // again.
        if(this.logistiker != null && TextUtils.HasContent(this.logistiker.Name)){
            return this.logistiker;
        }

        // First maps the numeric provider type; only if that yields nothing is the carrier looked
        // up by this row's name through the shop.
        var byJtlWawi = this.GetLogistiker() ??
                        LogistikerUtils.GetLogistiker(uShop, this.Name);
        if(byJtlWawi == null){
            // A failed lookup is not cached, so the next call tries again.
            return null;
        }

        this.logistiker = byJtlWawi;
        return this.logistiker;
    }

    /// <summary>
    /// Gibt die unterstütze Spedition zurück.
    /// </summary>
    /// <returns>Die Spedition als ILogistiker-Instanz.</returns>
    public ILogistiker GetLogistiker(){
        if(this.logistiker != null && TextUtils.HasContent(this.logistiker.Name)){
            return this.logistiker;
        }

        var byJtlWawi = GetLogistiker(this.ShippingServiceProviderType);
        if(byJtlWawi == null){
            return null;
        }

        this.logistiker = byJtlWawi;
        return this.logistiker;
    }

    /// <summary>
    /// Abhängig von der Id des Versanddienstleisters wird der passende Logistiker geliefert.
    /// </summary>
    /// <param name="shippingServiceProviderType">Die Id des Versanddienstleisters.</param>
    /// <returns>Eine Instanz des Logistikers.</returns>
    public static ILogistiker GetLogistiker(int? shippingServiceProviderType){
        // A negative value, or null, yields null; a comparison with a null int? is false, so null
        // passes this guard and is caught by the check below.
        if(shippingServiceProviderType < 0){
            return null;
        }

        if(shippingServiceProviderType != null){
            // Types not listed here, including any new provider type stored in the table, return
            // null and so fall back to the name lookup in the instance overload.
            switch(shippingServiceProviderType.Value){
                case (int) PackageType.DHLSales:
                case (int) PackageType.DHLSalesPreVersendet:
                case (int) PackageType.DHLSalesAlternativ:
                case (int) PackageType.DHLSalesDEL_Go_Green:
                    // Several DHL and Hermes variants each map to the same carrier, so the variant
                    // cannot be recovered from the returned object.
                    return new DHL();
                case (int) PackageType.DPDSales:
                    return new DPD();
                case (int) PackageType.HermesSales:
                case (int) PackageType.HermesSalesPreVersendet:
                    return new Hermes();
                case (int) PackageType.DeutschePostSales:
                    return new DeutschePost();
                case (int) PackageType.UPSSales:
                    return new UPS();
                case (int) PackageType.GLSSales:
                    return new GLS();
                case (int) PackageType.OeDISales:
                    return new ÖsterreichischePost();
                case (int) PackageType.ParcelOneSales:
                    return new ParcelOne();
            }
        }

        return null;
    }
}

/// <summary>
/// Die möglichen Dienstleistertypen.
/// </summary>
enum PackageType{
    /// <summary>
    /// The numbers are matched against nShippingServiceProviderType and must stay as stored; 2 and
    /// 9 are not mapped and resolve to no carrier.
    /// </summary>
    DHLSales = 1,
    DHLSalesPreVersendet = 7,
    DHLSalesAlternativ = 8,
    DPDSales = 3,
    HermesSales = 4,
    DeutschePostSales = 5,
    UPSSales = 6,
    HermesSalesPreVersendet = 10,
    GLSSales = 11,
    OeDISales = 12,
    ParcelOneSales = 13,
    DHLSalesDEL_Go_Green = 14,
}
}
