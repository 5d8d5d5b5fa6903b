namespace Draderel.Marketplace.Auvito
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="auvito")]
    public class SearchResultsRequestType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string queryField;
        
        private int wantedItemsField;
        
        private string onlyWithPicField;
        
        private int categoryField;
        
        public string Query {
            get {
                return this.queryField;
            }
            set {
                this.queryField = value;
                this.RaisePropertyChanged("Query");
            }
        }
        
        public int WantedItems {
            get {
                return this.wantedItemsField;
            }
            set {
                this.wantedItemsField = value;
                this.RaisePropertyChanged("WantedItems");
            }
        }
        
        public string OnlyWithPic {
            get {
                return this.onlyWithPicField;
            }
            set {
                this.onlyWithPicField = value;
                this.RaisePropertyChanged("OnlyWithPic");
            }
        }
        
        public int Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
                this.RaisePropertyChanged("Category");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="auvito")]
    public class CategoryMappingType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int categoryIDField;
        
        private string categoryNameField;
        
        private int categoryMappingIDField;
        
        private string categoryMappingNameField;
        
        public int CategoryID {
            get {
                return this.categoryIDField;
            }
            set {
                this.categoryIDField = value;
                this.RaisePropertyChanged("CategoryID");
            }
        }
        
        public string CategoryName {
            get {
                return this.categoryNameField;
            }
            set {
                this.categoryNameField = value;
                this.RaisePropertyChanged("CategoryName");
            }
        }
        
        public int CategoryMappingID {
            get {
                return this.categoryMappingIDField;
            }
            set {
                this.categoryMappingIDField = value;
                this.RaisePropertyChanged("CategoryMappingID");
            }
        }
        
        public string CategoryMappingName {
            get {
                return this.categoryMappingNameField;
            }
            set {
                this.categoryMappingNameField = value;
                this.RaisePropertyChanged("CategoryMappingName");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="auvito")]
    public class AuctionType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int auctionIDField;
        
        private string auctionNameField;
        
        private bool closedField;
        
        private bool deletedField;
        
        private bool activeField;
        
        private double currentPriceField;
        
        private bool biddedField;
        
        private bool questionedField;
        
        private bool soldField;
        
        private System.DateTime startdateField;

        private bool startdateFieldSpecified;

        private System.DateTime enddateField;

        private bool enddateFieldSpecified;

        private double startPriceField;

        private bool startPriceFieldSpecified;

        private int availableQuantityField;

        private bool availableQuantityFieldSpecified;

        private double buyNowPriceField;

        private bool buyNowPriceFieldSpecified;

        private bool priceOfferField;

        private bool priceOfferFieldSpecified;
        
        public int AuctionID {
            get {
                return this.auctionIDField;
            }
            set {
                this.auctionIDField = value;
                this.RaisePropertyChanged("AuctionID");
            }
        }
        
        public string AuctionName {
            get {
                return this.auctionNameField;
            }
            set {
                this.auctionNameField = value;
                this.RaisePropertyChanged("AuctionName");
            }
        }
        
        public bool Closed {
            get {
                return this.closedField;
            }
            set {
                this.closedField = value;
                this.RaisePropertyChanged("Closed");
            }
        }
        
        public bool Deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
                this.RaisePropertyChanged("Deleted");
            }
        }
        
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
                this.RaisePropertyChanged("Active");
            }
        }
        
        public double CurrentPrice {
            get {
                return this.currentPriceField;
            }
            set {
                this.currentPriceField = value;
                this.RaisePropertyChanged("CurrentPrice");
            }
        }
        
        public bool Bidded {
            get {
                return this.biddedField;
            }
            set {
                this.biddedField = value;
                this.RaisePropertyChanged("Bidded");
            }
        }
        
        public bool Questioned {
            get {
                return this.questionedField;
            }
            set {
                this.questionedField = value;
                this.RaisePropertyChanged("Questioned");
            }
        }
        
        public bool Sold {
            get {
                return this.soldField;
            }
            set {
                this.soldField = value;
                this.RaisePropertyChanged("Sold");
            }
        }
        
        public System.DateTime Startdate {
            get {
                return this.startdateField;
            }
            set {
                this.startdateField = value;
                this.RaisePropertyChanged("Startdate");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool StartdateSpecified {
            get {
                return this.startdateFieldSpecified;
            }
            set {
                this.startdateFieldSpecified = value;
                this.RaisePropertyChanged("StartdateSpecified");
            }
        }
        
        public System.DateTime Enddate {
            get {
                return this.enddateField;
            }
            set {
                this.enddateField = value;
                this.RaisePropertyChanged("Enddate");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool EnddateSpecified {
            get {
                return this.enddateFieldSpecified;
            }
            set {
                this.enddateFieldSpecified = value;
                this.RaisePropertyChanged("EnddateSpecified");
            }
        }
        
        public double StartPrice {
            get {
                return this.startPriceField;
            }
            set {
                this.startPriceField = value;
                this.RaisePropertyChanged("StartPrice");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool StartPriceSpecified {
            get {
                return this.startPriceFieldSpecified;
            }
            set {
                this.startPriceFieldSpecified = value;
                this.RaisePropertyChanged("StartPriceSpecified");
            }
        }
        
        public int AvailableQuantity {
            get {
                return this.availableQuantityField;
            }
            set {
                this.availableQuantityField = value;
                this.RaisePropertyChanged("AvailableQuantity");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool AvailableQuantitySpecified {
            get {
                return this.availableQuantityFieldSpecified;
            }
            set {
                this.availableQuantityFieldSpecified = value;
                this.RaisePropertyChanged("AvailableQuantitySpecified");
            }
        }
        
        public double BuyNowPrice {
            get {
                return this.buyNowPriceField;
            }
            set {
                this.buyNowPriceField = value;
                this.RaisePropertyChanged("BuyNowPrice");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool BuyNowPriceSpecified {
            get {
                return this.buyNowPriceFieldSpecified;
            }
            set {
                this.buyNowPriceFieldSpecified = value;
                this.RaisePropertyChanged("BuyNowPriceSpecified");
            }
        }
        
        public bool PriceOffer {
            get {
                return this.priceOfferField;
            }
            set {
                this.priceOfferField = value;
                this.RaisePropertyChanged("PriceOffer");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool PriceOfferSpecified {
            get {
                return this.priceOfferFieldSpecified;
            }
            set {
                this.priceOfferFieldSpecified = value;
                this.RaisePropertyChanged("PriceOfferSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="auvito")]
    public class AuctionsOfMemberResponseType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AuctionType[] auctionsField;
        
        private int pagesField;
        
        private int currentPageField;
        
        private int countAuctionsField;
        
        public AuctionType[] Auctions {
            get {
                return this.auctionsField;
            }
            set {
                this.auctionsField = value;
                this.RaisePropertyChanged("Auctions");
            }
        }
        
        public int Pages {
            get {
                return this.pagesField;
            }
            set {
                this.pagesField = value;
                this.RaisePropertyChanged("Pages");
            }
        }
        
        public int CurrentPage {
            get {
                return this.currentPageField;
            }
            set {
                this.currentPageField = value;
                this.RaisePropertyChanged("CurrentPage");
            }
        }
        
        public int CountAuctions {
            get {
                return this.countAuctionsField;
            }
            set {
                this.countAuctionsField = value;
                this.RaisePropertyChanged("CountAuctions");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="auvito")]
    public class AuctionsOfMemberRequestType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool showClosedField;
        
        private bool showActiveField;
        
        private bool showOnlyBiddedField;
        
        private bool showOnlyQuestionedField;
        
        private bool showOnlySoldField;
        
        private bool showTimeField;
        
        private System.DateTime timelimitField;
        
        private bool showStartPriceField;
        
        private bool showAvailableQuantityField;
        
        private bool showBuyNowPriceField;
        
        private bool paginateField;

        private bool paginateFieldSpecified;

        private int paginatePageField;

        private bool paginatePageFieldSpecified;

        private int auctionsPerPageField;

        private bool auctionsPerPageFieldSpecified;
        
        public bool ShowClosed {
            get {
                return this.showClosedField;
            }
            set {
                this.showClosedField = value;
                this.RaisePropertyChanged("ShowClosed");
            }
        }
        
        public bool ShowActive {
            get {
                return this.showActiveField;
            }
            set {
                this.showActiveField = value;
                this.RaisePropertyChanged("ShowActive");
            }
        }
        
        public bool ShowOnlyBidded {
            get {
                return this.showOnlyBiddedField;
            }
            set {
                this.showOnlyBiddedField = value;
                this.RaisePropertyChanged("ShowOnlyBidded");
            }
        }
        
        public bool ShowOnlyQuestioned {
            get {
                return this.showOnlyQuestionedField;
            }
            set {
                this.showOnlyQuestionedField = value;
                this.RaisePropertyChanged("ShowOnlyQuestioned");
            }
        }
        
        public bool ShowOnlySold {
            get {
                return this.showOnlySoldField;
            }
            set {
                this.showOnlySoldField = value;
                this.RaisePropertyChanged("ShowOnlySold");
            }
        }
        
        public bool ShowTime {
            get {
                return this.showTimeField;
            }
            set {
                this.showTimeField = value;
                this.RaisePropertyChanged("ShowTime");
            }
        }
        
        public System.DateTime Timelimit {
            get {
                return this.timelimitField;
            }
            set {
                this.timelimitField = value;
                this.RaisePropertyChanged("Timelimit");
            }
        }
        
        public bool ShowStartPrice {
            get {
                return this.showStartPriceField;
            }
            set {
                this.showStartPriceField = value;
                this.RaisePropertyChanged("ShowStartPrice");
            }
        }
        
        public bool ShowAvailableQuantity {
            get {
                return this.showAvailableQuantityField;
            }
            set {
                this.showAvailableQuantityField = value;
                this.RaisePropertyChanged("ShowAvailableQuantity");
            }
        }
        
        public bool ShowBuyNowPrice {
            get {
                return this.showBuyNowPriceField;
            }
            set {
                this.showBuyNowPriceField = value;
                this.RaisePropertyChanged("ShowBuyNowPrice");
            }
        }
        
        public bool Paginate {
            get {
                return this.paginateField;
            }
            set {
                this.paginateField = value;
                this.RaisePropertyChanged("Paginate");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool PaginateSpecified {
            get {
                return this.paginateFieldSpecified;
            }
            set {
                this.paginateFieldSpecified = value;
                this.RaisePropertyChanged("PaginateSpecified");
            }
        }
        
        public int PaginatePage {
            get {
                return this.paginatePageField;
            }
            set {
                this.paginatePageField = value;
                this.RaisePropertyChanged("PaginatePage");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool PaginatePageSpecified {
            get {
                return this.paginatePageFieldSpecified;
            }
            set {
                this.paginatePageFieldSpecified = value;
                this.RaisePropertyChanged("PaginatePageSpecified");
            }
        }
        
        public int AuctionsPerPage {
            get {
                return this.auctionsPerPageField;
            }
            set {
                this.auctionsPerPageField = value;
                this.RaisePropertyChanged("AuctionsPerPage");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool AuctionsPerPageSpecified {
            get {
                return this.auctionsPerPageFieldSpecified;
            }
            set {
                this.auctionsPerPageFieldSpecified = value;
                this.RaisePropertyChanged("AuctionsPerPageSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="auvito")]
    public class MemberDetailsRequestType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int memberIDField;
        
        public int MemberID {
            get {
                return this.memberIDField;
            }
            set {
                this.memberIDField = value;
                this.RaisePropertyChanged("MemberID");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="auvito")]
    public class GetItemResponseType : object, System.ComponentModel.INotifyPropertyChanged {
        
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
        
        private bool buyerPaysShippingField;

        private bool buyerPaysShippingFieldSpecified;

        private int shippingToField;

        private bool shippingToFieldSpecified;
        
        private PaymentType paymentField;
        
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

        private int relistCounterField;

        private bool relistCounterFieldSpecified;
        
        private string afterAuctionURLField;

        private int lotSizeField;

        private bool lotSizeFieldSpecified;
        
        private string applicationDataField;
        
        public int Category1 {
            get {
                return this.category1Field;
            }
            set {
                this.category1Field = value;
                this.RaisePropertyChanged("Category1");
            }
        }
        
        public int Category2 {
            get {
                return this.category2Field;
            }
            set {
                this.category2Field = value;
                this.RaisePropertyChanged("Category2");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool Category2Specified {
            get {
                return this.category2FieldSpecified;
            }
            set {
                this.category2FieldSpecified = value;
                this.RaisePropertyChanged("Category2Specified");
            }
        }
        
        public string ItemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
                this.RaisePropertyChanged("ItemName");
            }
        }
        
        public string ItemDescription {
            get {
                return this.itemDescriptionField;
            }
            set {
                this.itemDescriptionField = value;
                this.RaisePropertyChanged("ItemDescription");
            }
        }
        
        public PicUrlsType PicUrls {
            get {
                return this.picUrlsField;
            }
            set {
                this.picUrlsField = value;
                this.RaisePropertyChanged("PicUrls");
            }
        }
        
        public string ItemState {
            get {
                return this.itemStateField;
            }
            set {
                this.itemStateField = value;
                this.RaisePropertyChanged("ItemState");
            }
        }
        
        public string ItemLocation {
            get {
                return this.itemLocationField;
            }
            set {
                this.itemLocationField = value;
                this.RaisePropertyChanged("ItemLocation");
            }
        }
        
        public System.DateTime StartingTime {
            get {
                return this.startingTimeField;
            }
            set {
                this.startingTimeField = value;
                this.RaisePropertyChanged("StartingTime");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool StartingTimeSpecified {
            get {
                return this.startingTimeFieldSpecified;
            }
            set {
                this.startingTimeFieldSpecified = value;
                this.RaisePropertyChanged("StartingTimeSpecified");
            }
        }
        
        public int Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
                this.RaisePropertyChanged("Duration");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool DurationSpecified {
            get {
                return this.durationFieldSpecified;
            }
            set {
                this.durationFieldSpecified = value;
                this.RaisePropertyChanged("DurationSpecified");
            }
        }
        
        public PicUploadsType PicUploads {
            get {
                return this.picUploadsField;
            }
            set {
                this.picUploadsField = value;
                this.RaisePropertyChanged("PicUploads");
            }
        }
        
        public bool ItemRelist {
            get {
                return this.itemRelistField;
            }
            set {
                this.itemRelistField = value;
                this.RaisePropertyChanged("ItemRelist");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool ItemRelistSpecified {
            get {
                return this.itemRelistFieldSpecified;
            }
            set {
                this.itemRelistFieldSpecified = value;
                this.RaisePropertyChanged("ItemRelistSpecified");
            }
        }
        
        public double StartPrice {
            get {
                return this.startPriceField;
            }
            set {
                this.startPriceField = value;
                this.RaisePropertyChanged("StartPrice");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool StartPriceSpecified {
            get {
                return this.startPriceFieldSpecified;
            }
            set {
                this.startPriceFieldSpecified = value;
                this.RaisePropertyChanged("StartPriceSpecified");
            }
        }
        
        public int ItemCount {
            get {
                return this.itemCountField;
            }
            set {
                this.itemCountField = value;
                this.RaisePropertyChanged("ItemCount");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool ItemCountSpecified {
            get {
                return this.itemCountFieldSpecified;
            }
            set {
                this.itemCountFieldSpecified = value;
                this.RaisePropertyChanged("ItemCountSpecified");
            }
        }
        
        public ShippingType[] Shippings {
            get {
                return this.shippingsField;
            }
            set {
                this.shippingsField = value;
                this.RaisePropertyChanged("Shippings");
            }
        }
        
        public string ShippingDetails {
            get {
                return this.shippingDetailsField;
            }
            set {
                this.shippingDetailsField = value;
                this.RaisePropertyChanged("ShippingDetails");
            }
        }
        
        public bool BuyerPaysShipping {
            get {
                return this.buyerPaysShippingField;
            }
            set {
                this.buyerPaysShippingField = value;
                this.RaisePropertyChanged("BuyerPaysShipping");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool BuyerPaysShippingSpecified {
            get {
                return this.buyerPaysShippingFieldSpecified;
            }
            set {
                this.buyerPaysShippingFieldSpecified = value;
                this.RaisePropertyChanged("BuyerPaysShippingSpecified");
            }
        }
        
        public int ShippingTo {
            get {
                return this.shippingToField;
            }
            set {
                this.shippingToField = value;
                this.RaisePropertyChanged("ShippingTo");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool ShippingToSpecified {
            get {
                return this.shippingToFieldSpecified;
            }
            set {
                this.shippingToFieldSpecified = value;
                this.RaisePropertyChanged("ShippingToSpecified");
            }
        }
        
        public PaymentType Payment {
            get {
                return this.paymentField;
            }
            set {
                this.paymentField = value;
                this.RaisePropertyChanged("Payment");
            }
        }
        
        public string Currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
                this.RaisePropertyChanged("Currency");
            }
        }
        
        public bool BuyNow {
            get {
                return this.buyNowField;
            }
            set {
                this.buyNowField = value;
                this.RaisePropertyChanged("BuyNow");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool BuyNowSpecified {
            get {
                return this.buyNowFieldSpecified;
            }
            set {
                this.buyNowFieldSpecified = value;
                this.RaisePropertyChanged("BuyNowSpecified");
            }
        }
        
        public double ReservePrice {
            get {
                return this.reservePriceField;
            }
            set {
                this.reservePriceField = value;
                this.RaisePropertyChanged("ReservePrice");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool ReservePriceSpecified {
            get {
                return this.reservePriceFieldSpecified;
            }
            set {
                this.reservePriceFieldSpecified = value;
                this.RaisePropertyChanged("ReservePriceSpecified");
            }
        }
        
        public double BuyNowPrice {
            get {
                return this.buyNowPriceField;
            }
            set {
                this.buyNowPriceField = value;
                this.RaisePropertyChanged("BuyNowPrice");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool BuyNowPriceSpecified {
            get {
                return this.buyNowPriceFieldSpecified;
            }
            set {
                this.buyNowPriceFieldSpecified = value;
                this.RaisePropertyChanged("BuyNowPriceSpecified");
            }
        }
        
        public FeaturesType Features {
            get {
                return this.featuresField;
            }
            set {
                this.featuresField = value;
                this.RaisePropertyChanged("Features");
            }
        }
        
        public bool PrivateAuction {
            get {
                return this.privateAuctionField;
            }
            set {
                this.privateAuctionField = value;
                this.RaisePropertyChanged("PrivateAuction");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool PrivateAuctionSpecified {
            get {
                return this.privateAuctionFieldSpecified;
            }
            set {
                this.privateAuctionFieldSpecified = value;
                this.RaisePropertyChanged("PrivateAuctionSpecified");
            }
        }
        
        public string ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
                this.RaisePropertyChanged("ProductID");
            }
        }
        
        public double VatRate {
            get {
                return this.vatRateField;
            }
            set {
                this.vatRateField = value;
                this.RaisePropertyChanged("VatRate");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool VatRateSpecified {
            get {
                return this.vatRateFieldSpecified;
            }
            set {
                this.vatRateFieldSpecified = value;
                this.RaisePropertyChanged("VatRateSpecified");
            }
        }
        
        public int ShopCategoryID {
            get {
                return this.shopCategoryIDField;
            }
            set {
                this.shopCategoryIDField = value;
                this.RaisePropertyChanged("ShopCategoryID");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool ShopCategoryIDSpecified {
            get {
                return this.shopCategoryIDFieldSpecified;
            }
            set {
                this.shopCategoryIDFieldSpecified = value;
                this.RaisePropertyChanged("ShopCategoryIDSpecified");
            }
        }
        
        public string Subtitle {
            get {
                return this.subtitleField;
            }
            set {
                this.subtitleField = value;
                this.RaisePropertyChanged("Subtitle");
            }
        }
        
        public bool Ab18 {
            get {
                return this.ab18Field;
            }
            set {
                this.ab18Field = value;
                this.RaisePropertyChanged("Ab18");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool Ab18Specified {
            get {
                return this.ab18FieldSpecified;
            }
            set {
                this.ab18FieldSpecified = value;
                this.RaisePropertyChanged("Ab18Specified");
            }
        }
        
        public bool PriceOffer {
            get {
                return this.priceOfferField;
            }
            set {
                this.priceOfferField = value;
                this.RaisePropertyChanged("PriceOffer");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool PriceOfferSpecified {
            get {
                return this.priceOfferFieldSpecified;
            }
            set {
                this.priceOfferFieldSpecified = value;
                this.RaisePropertyChanged("PriceOfferSpecified");
            }
        }
        
        public int RelistCounter {
            get {
                return this.relistCounterField;
            }
            set {
                this.relistCounterField = value;
                this.RaisePropertyChanged("RelistCounter");
            }
        }
        
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool RelistCounterSpecified {
            get {
                return this.relistCounterFieldSpecified;
            }
            set {
                this.relistCounterFieldSpecified = value;
                this.RaisePropertyChanged("RelistCounterSpecified");
            }
        }
        
        public string AfterAuctionURL {
            get {
                return this.afterAuctionURLField;
            }
            set {
                this.afterAuctionURLField = value;
                this.RaisePropertyChanged("AfterAuctionURL");
            }
        }

        public int LotSize {
            get {
                return this.lotSizeField;
            }
            set {
                this.lotSizeField = value;
                this.RaisePropertyChanged("LotSize");
            }
        }

        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool LotSizeSpecified {
            get {
                return this.lotSizeFieldSpecified;
            }
            set {
                this.lotSizeFieldSpecified = value;
                this.RaisePropertyChanged("LotSizeSpecified");
            }
        }

        public string ApplicationData {
            get {
                return this.applicationDataField;
            }
            set {
                this.applicationDataField = value;
                this.RaisePropertyChanged("ApplicationData");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="auvito")]
    public class PicUrlsType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] picUrlField;
        
        public string[] PicUrl {
            get {
                return this.picUrlField;
            }
            set {
                this.picUrlField = value;
                this.RaisePropertyChanged("PicUrl");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="auvito")]
    public class PicUploadsType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] picUploadField;
        
        public string[] PicUpload {
            get {
                return this.picUploadField;
            }
            set {
                this.picUploadField = value;
                this.RaisePropertyChanged("PicUpload");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
