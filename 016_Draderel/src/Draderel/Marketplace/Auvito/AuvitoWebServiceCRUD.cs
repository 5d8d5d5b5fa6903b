using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.ServiceModel;

namespace Draderel.Marketplace.Auvito
{
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.SoapTypeAttribute(Namespace = "auvito")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
  public class AddItemRequestType : object, System.ComponentModel.INotifyPropertyChanged
  {

    private int auctionIDField;

    private int category1Field;

    private int category2Field;

    private bool category2FieldSpecified;

    private string itemNameField;

    private string itemDescriptionField;

    private PicUrlsType picUrlsField;

    private string itemStateField;

    private string itemLocationField;

    private System.DateTime startingTimeField;

    private bool startingTimeFieldSpecified;

    private int durationField;

    private bool durationFieldSpecified;

    private PicUploadsType picUploadsField;

    private bool itemRelistField;

    private bool itemRelistFieldSpecified;

    private double startPriceField;

    private bool startPriceFieldSpecified;

    private int itemCountField;

    private bool itemCountFieldSpecified;

    private ShippingType[] shippingsField;

    private string shippingDetailsField;

    private double shippingCostsField;

    private bool shippingCostsFieldSpecified;

    private double furtherShippingCostsField;

    private bool furtherShippingCostsFieldSpecified;

    private bool buyerPaysShippingField;

    private bool buyerPaysShippingFieldSpecified;

    private int shippingToField;

    private bool shippingToFieldSpecified;

    private PaymentType paymentField;

    private bool showAfterBuyLogoField;

    private bool showAfterBuyLogoFieldSpecified;

    private string currencyField;

    private bool buyNowField;

    private bool buyNowFieldSpecified;

    private double reservePriceField;

    private bool reservePriceFieldSpecified;

    private double buyNowPriceField;

    private bool buyNowPriceFieldSpecified;

    private FeaturesType featuresField;

    private bool privateAuctionField;

    private bool privateAuctionFieldSpecified;

    private string productIDField;

    private double vatRateField;

    private bool vatRateFieldSpecified;

    private int shopCategoryIDField;

    private bool shopCategoryIDFieldSpecified;

    private string subtitleField;

    private bool ab18Field;

    private bool ab18FieldSpecified;

    private bool priceOfferField;

    private bool priceOfferFieldSpecified;

    private string afterAuctionURLField;

    private int lotSizeField;

    private bool lotSizeFieldSpecified;

    private string applicationDataField;

    /// <remarks/>
    public int AuctionID
    {
      get
      {
        return this.auctionIDField;
      }
      set
      {
        this.auctionIDField = value;
        this.RaisePropertyChanged("AuctionID");
      }
    }

    /// <remarks/>
    public int Category1
    {
      get
      {
        return this.category1Field;
      }
      set
      {
        this.category1Field = value;
        this.RaisePropertyChanged("Category1");
      }
    }

    /// <remarks/>
    public int Category2
    {
      get
      {
        return this.category2Field;
      }
      set
      {
        this.category2Field = value;
        this.RaisePropertyChanged("Category2");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool Category2Specified
    {
      get
      {
        return this.category2FieldSpecified;
      }
      set
      {
        this.category2FieldSpecified = value;
        this.RaisePropertyChanged("Category2Specified");
      }
    }

    /// <remarks/>
    public string ItemName
    {
      get
      {
        return this.itemNameField;
      }
      set
      {
        this.itemNameField = value;
        this.RaisePropertyChanged("ItemName");
      }
    }

    /// <remarks/>
    public string ItemDescription
    {
      get
      {
        return this.itemDescriptionField;
      }
      set
      {
        this.itemDescriptionField = value;
        this.RaisePropertyChanged("ItemDescription");
      }
    }

    /// <remarks/>
    public PicUrlsType PicUrls
    {
      get
      {
        return this.picUrlsField;
      }
      set
      {
        this.picUrlsField = value;
        this.RaisePropertyChanged("PicUrls");
      }
    }

    /// <remarks/>
    public string ItemState
    {
      get
      {
        return this.itemStateField;
      }
      set
      {
        this.itemStateField = value;
        this.RaisePropertyChanged("ItemState");
      }
    }

    /// <remarks/>
    public string ItemLocation
    {
      get
      {
        return this.itemLocationField;
      }
      set
      {
        this.itemLocationField = value;
        this.RaisePropertyChanged("ItemLocation");
      }
    }

    /// <remarks/>
    public System.DateTime StartingTime
    {
      get
      {
        return this.startingTimeField;
      }
      set
      {
        this.startingTimeField = value;
        this.RaisePropertyChanged("StartingTime");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool StartingTimeSpecified
    {
      get
      {
        return this.startingTimeFieldSpecified;
      }
      set
      {
        this.startingTimeFieldSpecified = value;
        this.RaisePropertyChanged("StartingTimeSpecified");
      }
    }

    /// <remarks/>
    public int Duration
    {
      get
      {
        return this.durationField;
      }
      set
      {
        this.durationField = value;
        this.RaisePropertyChanged("Duration");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool DurationSpecified
    {
      get
      {
        return this.durationFieldSpecified;
      }
      set
      {
        this.durationFieldSpecified = value;
        this.RaisePropertyChanged("DurationSpecified");
      }
    }

    /// <remarks/>
    public PicUploadsType PicUploads
    {
      get
      {
        return this.picUploadsField;
      }
      set
      {
        this.picUploadsField = value;
        this.RaisePropertyChanged("PicUploads");
      }
    }

    /// <remarks/>
    public bool ItemRelist
    {
      get
      {
        return this.itemRelistField;
      }
      set
      {
        this.itemRelistField = value;
        this.RaisePropertyChanged("ItemRelist");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ItemRelistSpecified
    {
      get
      {
        return this.itemRelistFieldSpecified;
      }
      set
      {
        this.itemRelistFieldSpecified = value;
        this.RaisePropertyChanged("ItemRelistSpecified");
      }
    }

    /// <remarks/>
    public double StartPrice
    {
      get
      {
        return this.startPriceField;
      }
      set
      {
        this.startPriceField = value;
        this.RaisePropertyChanged("StartPrice");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool StartPriceSpecified
    {
      get
      {
        return this.startPriceFieldSpecified;
      }
      set
      {
        this.startPriceFieldSpecified = value;
        this.RaisePropertyChanged("StartPriceSpecified");
      }
    }

    /// <remarks/>
    public int ItemCount
    {
      get
      {
        return this.itemCountField;
      }
      set
      {
        this.itemCountField = value;
        this.RaisePropertyChanged("ItemCount");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ItemCountSpecified
    {
      get
      {
        return this.itemCountFieldSpecified;
      }
      set
      {
        this.itemCountFieldSpecified = value;
        this.RaisePropertyChanged("ItemCountSpecified");
      }
    }

    /// <remarks/>
    public ShippingType[] Shippings
    {
      get
      {
        return this.shippingsField;
      }
      set
      {
        this.shippingsField = value;
        this.RaisePropertyChanged("Shippings");
      }
    }

    /// <remarks/>
    public string ShippingDetails
    {
      get
      {
        return this.shippingDetailsField;
      }
      set
      {
        this.shippingDetailsField = value;
        this.RaisePropertyChanged("ShippingDetails");
      }
    }

    /// <remarks/>
    public double ShippingCosts
    {
      get
      {
        return this.shippingCostsField;
      }
      set
      {
        this.shippingCostsField = value;
        this.RaisePropertyChanged("ShippingCosts");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ShippingCostsSpecified
    {
      get
      {
        return this.shippingCostsFieldSpecified;
      }
      set
      {
        this.shippingCostsFieldSpecified = value;
        this.RaisePropertyChanged("ShippingCostsSpecified");
      }
    }

    /// <remarks/>
    public double FurtherShippingCosts
    {
      get
      {
        return this.furtherShippingCostsField;
      }
      set
      {
        this.furtherShippingCostsField = value;
        this.RaisePropertyChanged("FurtherShippingCosts");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool FurtherShippingCostsSpecified
    {
      get
      {
        return this.furtherShippingCostsFieldSpecified;
      }
      set
      {
        this.furtherShippingCostsFieldSpecified = value;
        this.RaisePropertyChanged("FurtherShippingCostsSpecified");
      }
    }

    /// <remarks/>
    public bool BuyerPaysShipping
    {
      get
      {
        return this.buyerPaysShippingField;
      }
      set
      {
        this.buyerPaysShippingField = value;
        this.RaisePropertyChanged("BuyerPaysShipping");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool BuyerPaysShippingSpecified
    {
      get
      {
        return this.buyerPaysShippingFieldSpecified;
      }
      set
      {
        this.buyerPaysShippingFieldSpecified = value;
        this.RaisePropertyChanged("BuyerPaysShippingSpecified");
      }
    }

    /// <remarks/>
    public int ShippingTo
    {
      get
      {
        return this.shippingToField;
      }
      set
      {
        this.shippingToField = value;
        this.RaisePropertyChanged("ShippingTo");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ShippingToSpecified
    {
      get
      {
        return this.shippingToFieldSpecified;
      }
      set
      {
        this.shippingToFieldSpecified = value;
        this.RaisePropertyChanged("ShippingToSpecified");
      }
    }

    /// <remarks/>
    public PaymentType Payment
    {
      get
      {
        return this.paymentField;
      }
      set
      {
        this.paymentField = value;
        this.RaisePropertyChanged("Payment");
      }
    }

    /// <remarks/>
    public bool ShowAfterBuyLogo
    {
      get
      {
        return this.showAfterBuyLogoField;
      }
      set
      {
        this.showAfterBuyLogoField = value;
        this.RaisePropertyChanged("ShowAfterBuyLogo");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ShowAfterBuyLogoSpecified
    {
      get
      {
        return this.showAfterBuyLogoFieldSpecified;
      }
      set
      {
        this.showAfterBuyLogoFieldSpecified = value;
        this.RaisePropertyChanged("ShowAfterBuyLogoSpecified");
      }
    }

    /// <remarks/>
    public string Currency
    {
      get
      {
        return this.currencyField;
      }
      set
      {
        this.currencyField = value;
        this.RaisePropertyChanged("Currency");
      }
    }

    /// <remarks/>
    public bool BuyNow
    {
      get
      {
        return this.buyNowField;
      }
      set
      {
        this.buyNowField = value;
        this.RaisePropertyChanged("BuyNow");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool BuyNowSpecified
    {
      get
      {
        return this.buyNowFieldSpecified;
      }
      set
      {
        this.buyNowFieldSpecified = value;
        this.RaisePropertyChanged("BuyNowSpecified");
      }
    }

    /// <remarks/>
    public double ReservePrice
    {
      get
      {
        return this.reservePriceField;
      }
      set
      {
        this.reservePriceField = value;
        this.RaisePropertyChanged("ReservePrice");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ReservePriceSpecified
    {
      get
      {
        return this.reservePriceFieldSpecified;
      }
      set
      {
        this.reservePriceFieldSpecified = value;
        this.RaisePropertyChanged("ReservePriceSpecified");
      }
    }

    /// <remarks/>
    public double BuyNowPrice
    {
      get
      {
        return this.buyNowPriceField;
      }
      set
      {
        this.buyNowPriceField = value;
        this.RaisePropertyChanged("BuyNowPrice");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool BuyNowPriceSpecified
    {
      get
      {
        return this.buyNowPriceFieldSpecified;
      }
      set
      {
        this.buyNowPriceFieldSpecified = value;
        this.RaisePropertyChanged("BuyNowPriceSpecified");
      }
    }

    /// <remarks/>
    public FeaturesType Features
    {
      get
      {
        return this.featuresField;
      }
      set
      {
        this.featuresField = value;
        this.RaisePropertyChanged("Features");
      }
    }

    /// <remarks/>
    public bool PrivateAuction
    {
      get
      {
        return this.privateAuctionField;
      }
      set
      {
        this.privateAuctionField = value;
        this.RaisePropertyChanged("PrivateAuction");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool PrivateAuctionSpecified
    {
      get
      {
        return this.privateAuctionFieldSpecified;
      }
      set
      {
        this.privateAuctionFieldSpecified = value;
        this.RaisePropertyChanged("PrivateAuctionSpecified");
      }
    }

    /// <remarks/>
    public string ProductID
    {
      get
      {
        return this.productIDField;
      }
      set
      {
        this.productIDField = value;
        this.RaisePropertyChanged("ProductID");
      }
    }

    /// <remarks/>
    public double VatRate
    {
      get
      {
        return this.vatRateField;
      }
      set
      {
        this.vatRateField = value;
        this.RaisePropertyChanged("VatRate");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool VatRateSpecified
    {
      get
      {
        return this.vatRateFieldSpecified;
      }
      set
      {
        this.vatRateFieldSpecified = value;
        this.RaisePropertyChanged("VatRateSpecified");
      }
    }

    /// <remarks/>
    public int ShopCategoryID
    {
      get
      {
        return this.shopCategoryIDField;
      }
      set
      {
        this.shopCategoryIDField = value;
        this.RaisePropertyChanged("ShopCategoryID");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ShopCategoryIDSpecified
    {
      get
      {
        return this.shopCategoryIDFieldSpecified;
      }
      set
      {
        this.shopCategoryIDFieldSpecified = value;
        this.RaisePropertyChanged("ShopCategoryIDSpecified");
      }
    }

    /// <remarks/>
    public string Subtitle
    {
      get
      {
        return this.subtitleField;
      }
      set
      {
        this.subtitleField = value;
        this.RaisePropertyChanged("Subtitle");
      }
    }

    /// <remarks/>
    public bool Ab18
    {
      get
      {
        return this.ab18Field;
      }
      set
      {
        this.ab18Field = value;
        this.RaisePropertyChanged("Ab18");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool Ab18Specified
    {
      get
      {
        return this.ab18FieldSpecified;
      }
      set
      {
        this.ab18FieldSpecified = value;
        this.RaisePropertyChanged("Ab18Specified");
      }
    }

    /// <remarks/>
    public bool PriceOffer
    {
      get
      {
        return this.priceOfferField;
      }
      set
      {
        this.priceOfferField = value;
        this.RaisePropertyChanged("PriceOffer");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool PriceOfferSpecified
    {
      get
      {
        return this.priceOfferFieldSpecified;
      }
      set
      {
        this.priceOfferFieldSpecified = value;
        this.RaisePropertyChanged("PriceOfferSpecified");
      }
    }

    /// <remarks/>
    public string AfterAuctionURL
    {
      get
      {
        return this.afterAuctionURLField;
      }
      set
      {
        this.afterAuctionURLField = value;
        this.RaisePropertyChanged("AfterAuctionURL");
      }
    }

    /// <remarks/>
    public int LotSize
    {
      get
      {
        return this.lotSizeField;
      }
      set
      {
        this.lotSizeField = value;
        this.RaisePropertyChanged("LotSize");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool LotSizeSpecified
    {
      get
      {
        return this.lotSizeFieldSpecified;
      }
      set
      {
        this.lotSizeFieldSpecified = value;
        this.RaisePropertyChanged("LotSizeSpecified");
      }
    }

    /// <remarks/>
    public string ApplicationData
    {
      get
      {
        return this.applicationDataField;
      }
      set
      {
        this.applicationDataField = value;
        this.RaisePropertyChanged("ApplicationData");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
      if ((propertyChanged != null))
      {
        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
  }

  /// <remarks/>
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.SoapTypeAttribute(Namespace = "auvito")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
  public class ResultType : object, System.ComponentModel.INotifyPropertyChanged
  {

    private string faultCodeField;

    private string faultStringField;

    private string warningCodeField;

    private string warningStringField;

    private string queryTimeField;

    /// <remarks/>
    public string FaultCode
    {
      get
      {
        return this.faultCodeField;
      }
      set
      {
        this.faultCodeField = value;
        this.RaisePropertyChanged("FaultCode");
      }
    }

    /// <remarks/>
    public string FaultString
    {
      get
      {
        return this.faultStringField;
      }
      set
      {
        this.faultStringField = value;
        this.RaisePropertyChanged("FaultString");
      }
    }

    /// <remarks/>
    public string WarningCode
    {
      get
      {
        return this.warningCodeField;
      }
      set
      {
        this.warningCodeField = value;
        this.RaisePropertyChanged("WarningCode");
      }
    }

    /// <remarks/>
    public string WarningString
    {
      get
      {
        return this.warningStringField;
      }
      set
      {
        this.warningStringField = value;
        this.RaisePropertyChanged("WarningString");
      }
    }

    /// <remarks/>
    public string QueryTime
    {
      get
      {
        return this.queryTimeField;
      }
      set
      {
        this.queryTimeField = value;
        this.RaisePropertyChanged("QueryTime");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
      if ((propertyChanged != null))
      {
        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
  }

  /// <remarks/>
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.SoapTypeAttribute(Namespace = "auvito")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
  public class CategoryType : object, System.ComponentModel.INotifyPropertyChanged
  {

    private int categoryIDField;

    private int categoryLevelField;

    private bool categoryLevelFieldSpecified;

    private string categoryNameField;

    private int categoryParentIDField;

    private bool categoryParentIDFieldSpecified;

    private string isLeafField;

    /// <remarks/>
    public int CategoryID
    {
      get
      {
        return this.categoryIDField;
      }
      set
      {
        this.categoryIDField = value;
        this.RaisePropertyChanged("CategoryID");
      }
    }

    /// <remarks/>
    public int CategoryLevel
    {
      get
      {
        return this.categoryLevelField;
      }
      set
      {
        this.categoryLevelField = value;
        this.RaisePropertyChanged("CategoryLevel");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool CategoryLevelSpecified
    {
      get
      {
        return this.categoryLevelFieldSpecified;
      }
      set
      {
        this.categoryLevelFieldSpecified = value;
        this.RaisePropertyChanged("CategoryLevelSpecified");
      }
    }

    /// <remarks/>
    public string CategoryName
    {
      get
      {
        return this.categoryNameField;
      }
      set
      {
        this.categoryNameField = value;
        this.RaisePropertyChanged("CategoryName");
      }
    }

    /// <remarks/>
    public int CategoryParentID
    {
      get
      {
        return this.categoryParentIDField;
      }
      set
      {
        this.categoryParentIDField = value;
        this.RaisePropertyChanged("CategoryParentID");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool CategoryParentIDSpecified
    {
      get
      {
        return this.categoryParentIDFieldSpecified;
      }
      set
      {
        this.categoryParentIDFieldSpecified = value;
        this.RaisePropertyChanged("CategoryParentIDSpecified");
      }
    }

    /// <remarks/>
    public string IsLeaf
    {
      get
      {
        return this.isLeafField;
      }
      set
      {
        this.isLeafField = value;
        this.RaisePropertyChanged("IsLeaf");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
      if ((propertyChanged != null))
      {
        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
  }

  /// <remarks/>
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.SoapTypeAttribute(Namespace = "auvito")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
  public class CategoriesResponseType : object, System.ComponentModel.INotifyPropertyChanged
  {

    private int categoryCountField;

    private int hasMoreCategoriesField;

    private string treeVersionField;

    private int parentCategoryField;

    private bool parentCategoryFieldSpecified;

    private CategoryType[] categoryContainerField;

    private int paginatePageNumberField;

    private bool paginatePageNumberFieldSpecified;

    private int paginateCountPagesField;

    private bool paginateCountPagesFieldSpecified;

    private string catPathField;

    /// <remarks/>
    public int CategoryCount
    {
      get
      {
        return this.categoryCountField;
      }
      set
      {
        this.categoryCountField = value;
        this.RaisePropertyChanged("CategoryCount");
      }
    }

    /// <remarks/>
    public int HasMoreCategories
    {
      get
      {
        return this.hasMoreCategoriesField;
      }
      set
      {
        this.hasMoreCategoriesField = value;
        this.RaisePropertyChanged("HasMoreCategories");
      }
    }

    /// <remarks/>
    public string TreeVersion
    {
      get
      {
        return this.treeVersionField;
      }
      set
      {
        this.treeVersionField = value;
        this.RaisePropertyChanged("TreeVersion");
      }
    }

    /// <remarks/>
    public int ParentCategory
    {
      get
      {
        return this.parentCategoryField;
      }
      set
      {
        this.parentCategoryField = value;
        this.RaisePropertyChanged("ParentCategory");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ParentCategorySpecified
    {
      get
      {
        return this.parentCategoryFieldSpecified;
      }
      set
      {
        this.parentCategoryFieldSpecified = value;
        this.RaisePropertyChanged("ParentCategorySpecified");
      }
    }

    /// <remarks/>
    public CategoryType[] CategoryContainer
    {
      get
      {
        return this.categoryContainerField;
      }
      set
      {
        this.categoryContainerField = value;
        this.RaisePropertyChanged("CategoryContainer");
      }
    }

    /// <remarks/>
    public int PaginatePageNumber
    {
      get
      {
        return this.paginatePageNumberField;
      }
      set
      {
        this.paginatePageNumberField = value;
        this.RaisePropertyChanged("PaginatePageNumber");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool PaginatePageNumberSpecified
    {
      get
      {
        return this.paginatePageNumberFieldSpecified;
      }
      set
      {
        this.paginatePageNumberFieldSpecified = value;
        this.RaisePropertyChanged("PaginatePageNumberSpecified");
      }
    }

    /// <remarks/>
    public int PaginateCountPages
    {
      get
      {
        return this.paginateCountPagesField;
      }
      set
      {
        this.paginateCountPagesField = value;
        this.RaisePropertyChanged("PaginateCountPages");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool PaginateCountPagesSpecified
    {
      get
      {
        return this.paginateCountPagesFieldSpecified;
      }
      set
      {
        this.paginateCountPagesFieldSpecified = value;
        this.RaisePropertyChanged("PaginateCountPagesSpecified");
      }
    }

    /// <remarks/>
    public string CatPath
    {
      get
      {
        return this.catPathField;
      }
      set
      {
        this.catPathField = value;
        this.RaisePropertyChanged("CatPath");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
      if ((propertyChanged != null))
      {
        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
  }

  /// <remarks/>
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.SoapTypeAttribute(Namespace = "auvito")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
  public class CategoriesRequestType : object, System.ComponentModel.INotifyPropertyChanged
  {

    private int parentCategoryField;

    private bool parentCategoryFieldSpecified;

    private int limitLevelField;

    private bool limitLevelFieldSpecified;

    private bool showAllNodesField;

    private bool showAllNodesFieldSpecified;

    private bool paginateField;

    private bool paginateFieldSpecified;

    private int paginatePageField;

    private bool paginatePageFieldSpecified;

    private bool getCatPathField;

    private bool getCatPathFieldSpecified;

    /// <remarks/>
    public int ParentCategory
    {
      get
      {
        return this.parentCategoryField;
      }
      set
      {
        this.parentCategoryField = value;
        this.RaisePropertyChanged("ParentCategory");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ParentCategorySpecified
    {
      get
      {
        return this.parentCategoryFieldSpecified;
      }
      set
      {
        this.parentCategoryFieldSpecified = value;
        this.RaisePropertyChanged("ParentCategorySpecified");
      }
    }

    /// <remarks/>
    public int LimitLevel
    {
      get
      {
        return this.limitLevelField;
      }
      set
      {
        this.limitLevelField = value;
        this.RaisePropertyChanged("LimitLevel");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool LimitLevelSpecified
    {
      get
      {
        return this.limitLevelFieldSpecified;
      }
      set
      {
        this.limitLevelFieldSpecified = value;
        this.RaisePropertyChanged("LimitLevelSpecified");
      }
    }

    /// <remarks/>
    public bool ShowAllNodes
    {
      get
      {
        return this.showAllNodesField;
      }
      set
      {
        this.showAllNodesField = value;
        this.RaisePropertyChanged("ShowAllNodes");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool ShowAllNodesSpecified
    {
      get
      {
        return this.showAllNodesFieldSpecified;
      }
      set
      {
        this.showAllNodesFieldSpecified = value;
        this.RaisePropertyChanged("ShowAllNodesSpecified");
      }
    }

    /// <remarks/>
    public bool Paginate
    {
      get
      {
        return this.paginateField;
      }
      set
      {
        this.paginateField = value;
        this.RaisePropertyChanged("Paginate");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool PaginateSpecified
    {
      get
      {
        return this.paginateFieldSpecified;
      }
      set
      {
        this.paginateFieldSpecified = value;
        this.RaisePropertyChanged("PaginateSpecified");
      }
    }

    /// <remarks/>
    public int PaginatePage
    {
      get
      {
        return this.paginatePageField;
      }
      set
      {
        this.paginatePageField = value;
        this.RaisePropertyChanged("PaginatePage");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool PaginatePageSpecified
    {
      get
      {
        return this.paginatePageFieldSpecified;
      }
      set
      {
        this.paginatePageFieldSpecified = value;
        this.RaisePropertyChanged("PaginatePageSpecified");
      }
    }

    /// <remarks/>
    public bool GetCatPath
    {
      get
      {
        return this.getCatPathField;
      }
      set
      {
        this.getCatPathField = value;
        this.RaisePropertyChanged("GetCatPath");
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapIgnoreAttribute()]
    public bool GetCatPathSpecified
    {
      get
      {
        return this.getCatPathFieldSpecified;
      }
      set
      {
        this.getCatPathFieldSpecified = value;
        this.RaisePropertyChanged("GetCatPathSpecified");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
      if ((propertyChanged != null))
      {
        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
  }

  /// <remarks/>
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  public class serverPortTypeClient : System.ServiceModel.ClientBase<serverPortType>, serverPortType
  {

    public serverPortTypeClient()
    {
    }

    public serverPortTypeClient(string endpointConfigurationName) :
        base(endpointConfigurationName)
    {
    }

    public serverPortTypeClient(string endpointConfigurationName, string remoteAddress) :
        base(endpointConfigurationName, remoteAddress)
    {
    }

    public serverPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
        base(endpointConfigurationName, remoteAddress)
    {
    }

    public serverPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
        base(binding, remoteAddress)
    {
    }

    public CategoriesResponseType getCategories(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    CategoriesRequestType CategoriesRequest)
    {
      return base.Channel.getCategories(out Result, LoginInformation, CategoriesRequest);
    }

    public AddItemResponseType addItem(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    AddItemRequestType ItemRequest)
    {
      return base.Channel.addItem(out Result, LoginInformation, ItemRequest);
    }

    public LeaveFeedbackResponseType leaveFeedback(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    LeaveFeedbackRequestType LeaveFeedbackRequest)
    {
      return base.Channel.leaveFeedback(out Result, LoginInformation, LeaveFeedbackRequest);
    }

    public DeleteItemResponseType deleteItem(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    DeleteItemRequestType DeleteItemRequest)
    {
      return base.Channel.deleteItem(out Result, LoginInformation, DeleteItemRequest);
    }

    public TransactionsResponseType getTransactionsOnItem(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    TransactionsRequestType TransactionsRequest)
    {
      return base.Channel.getTransactionsOnItem(out Result, LoginInformation, TransactionsRequest);
    }

    public MemberDetailsResponseType getMemberDetails(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    MemberDetailsRequestType MemberDetailsRequest)
    {
      return base.Channel.getMemberDetails(out Result, LoginInformation, MemberDetailsRequest);
    }

    public AuctionsOfMemberResponseType getAuctionsOfMember(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    AuctionsOfMemberRequestType AuctionsOfMemberRequest)
    {
      return base.Channel.getAuctionsOfMember(out Result, LoginInformation, AuctionsOfMemberRequest);
    }

    public CategoryMappingType[] getCategoryMapping(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    CategoryType[] MapCategoriesRequest)
    {
      return base.Channel.getCategoryMapping(out Result, LoginInformation, MapCategoriesRequest);
    }

    public SearchResultsResponseType getSearchResults(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    SearchResultsRequestType SearchResultsRequest)
    {
      return base.Channel.getSearchResults(out Result, LoginInformation, SearchResultsRequest);
    }

    public ShopCategoriesResponseType getShopCategories(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    ShopCategoriesRequestType ShopCategoriesRequest)
    {
      return base.Channel.getShopCategories(out Result, LoginInformation, ShopCategoriesRequest);
    }

    public AddShopCategoryResponseType setShopCategory(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    AddShopCategoryRequestType AddShopCategoryRequest)
    {
      return base.Channel.setShopCategory(out Result, LoginInformation, AddShopCategoryRequest);
    }

    public PaymentsResponseType getPayments(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    PaymentsRequestType PaymentsRequest)
    {
      return base.Channel.getPayments(out Result, LoginInformation, PaymentsRequest);
    }

    public TokenResponseType getToken(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    TokenRequestType TokenRequest)
    {
      return base.Channel.getToken(out Result, LoginInformation, TokenRequest);
    }

    public GetItemResponseType getItemDetails(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    GetItemRequestType GetItemRequest)
    {
      return base.Channel.getItemDetails(out Result, LoginInformation, GetItemRequest);
    }

    public UserDataType getUserData(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    GetUserDataRequestType GetUserDataRequest)
    {
      return base.Channel.getUserData(out Result, LoginInformation, GetUserDataRequest);
    }

    public ResultType setUserData(
                    LoginInformation LoginInformation,
                    UserDataType SetUserDataRequest)
    {
      return base.Channel.setUserData(LoginInformation, SetUserDataRequest);
    }

    public FeesResponseType getFees(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    FeesRequestType FeesRequest)
    {
      return base.Channel.getFees(out Result, LoginInformation, FeesRequest);
    }

    public PriceOffersResponseType handlePriceOffers(
                    out ResultType Result,
                    LoginInformation LoginInformation,
                    PriceOffersRequestType PriceOffersRequest)
    {
      return base.Channel.handlePriceOffers(out Result, LoginInformation, PriceOffersRequest);
    }
  }
}
