namespace Marketplace.RicardoArticle {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleInformationResult", Namespace="http://ricardo.contracts")]
    public class ArticleInformationResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte ArticleConditionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ArticleIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte AvailabilityIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short AvailableQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> BuyNowPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CategoryIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CategoryTypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte CurrencyIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] DisabledPromotionIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> EndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> IncrementField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short InitialQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> IsArchivedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsBuyNowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsClosedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsCustomerTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsObservedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsPlannedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ObserverCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PaymentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] PaymentConditionIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] PaymentMethodIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] PromotionIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ReservePriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ShippingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> StartPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> TemplateIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ViewCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte WarrantyIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ArticleConditionId {
            get {
                return this.ArticleConditionIdField;
            }
            set {
                if ((this.ArticleConditionIdField.Equals(value) != true)) {
                    this.ArticleConditionIdField = value;
                    this.RaisePropertyChanged("ArticleConditionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ArticleId {
            get {
                return this.ArticleIdField;
            }
            set {
                if ((this.ArticleIdField.Equals(value) != true)) {
                    this.ArticleIdField = value;
                    this.RaisePropertyChanged("ArticleId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte AvailabilityId {
            get {
                return this.AvailabilityIdField;
            }
            set {
                if ((this.AvailabilityIdField.Equals(value) != true)) {
                    this.AvailabilityIdField = value;
                    this.RaisePropertyChanged("AvailabilityId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short AvailableQuantity {
            get {
                return this.AvailableQuantityField;
            }
            set {
                if ((this.AvailableQuantityField.Equals(value) != true)) {
                    this.AvailableQuantityField = value;
                    this.RaisePropertyChanged("AvailableQuantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> BuyNowPrice {
            get {
                return this.BuyNowPriceField;
            }
            set {
                if ((this.BuyNowPriceField.Equals(value) != true)) {
                    this.BuyNowPriceField = value;
                    this.RaisePropertyChanged("BuyNowPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CategoryId {
            get {
                return this.CategoryIdField;
            }
            set {
                if ((this.CategoryIdField.Equals(value) != true)) {
                    this.CategoryIdField = value;
                    this.RaisePropertyChanged("CategoryId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CategoryTypeId {
            get {
                return this.CategoryTypeIdField;
            }
            set {
                if ((this.CategoryTypeIdField.Equals(value) != true)) {
                    this.CategoryTypeIdField = value;
                    this.RaisePropertyChanged("CategoryTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte CurrencyId {
            get {
                return this.CurrencyIdField;
            }
            set {
                if ((this.CurrencyIdField.Equals(value) != true)) {
                    this.CurrencyIdField = value;
                    this.RaisePropertyChanged("CurrencyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] DisabledPromotionIds {
            get {
                return this.DisabledPromotionIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.DisabledPromotionIdsField, value) != true)) {
                    this.DisabledPromotionIdsField = value;
                    this.RaisePropertyChanged("DisabledPromotionIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> EndDate {
            get {
                return this.EndDateField;
            }
            set {
                if ((this.EndDateField.Equals(value) != true)) {
                    this.EndDateField = value;
                    this.RaisePropertyChanged("EndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> Increment {
            get {
                return this.IncrementField;
            }
            set {
                if ((this.IncrementField.Equals(value) != true)) {
                    this.IncrementField = value;
                    this.RaisePropertyChanged("Increment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short InitialQuantity {
            get {
                return this.InitialQuantityField;
            }
            set {
                if ((this.InitialQuantityField.Equals(value) != true)) {
                    this.InitialQuantityField = value;
                    this.RaisePropertyChanged("InitialQuantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsArchived {
            get {
                return this.IsArchivedField;
            }
            set {
                if ((this.IsArchivedField.Equals(value) != true)) {
                    this.IsArchivedField = value;
                    this.RaisePropertyChanged("IsArchived");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsBuyNow {
            get {
                return this.IsBuyNowField;
            }
            set {
                if ((this.IsBuyNowField.Equals(value) != true)) {
                    this.IsBuyNowField = value;
                    this.RaisePropertyChanged("IsBuyNow");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsClosed {
            get {
                return this.IsClosedField;
            }
            set {
                if ((this.IsClosedField.Equals(value) != true)) {
                    this.IsClosedField = value;
                    this.RaisePropertyChanged("IsClosed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCustomerTemplate {
            get {
                return this.IsCustomerTemplateField;
            }
            set {
                if ((this.IsCustomerTemplateField.Equals(value) != true)) {
                    this.IsCustomerTemplateField = value;
                    this.RaisePropertyChanged("IsCustomerTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsObserved {
            get {
                return this.IsObservedField;
            }
            set {
                if ((this.IsObservedField.Equals(value) != true)) {
                    this.IsObservedField = value;
                    this.RaisePropertyChanged("IsObserved");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPlanned {
            get {
                return this.IsPlannedField;
            }
            set {
                if ((this.IsPlannedField.Equals(value) != true)) {
                    this.IsPlannedField = value;
                    this.RaisePropertyChanged("IsPlanned");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ObserverCount {
            get {
                return this.ObserverCountField;
            }
            set {
                if ((this.ObserverCountField.Equals(value) != true)) {
                    this.ObserverCountField = value;
                    this.RaisePropertyChanged("ObserverCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Payment {
            get {
                return this.PaymentField;
            }
            set {
                if ((this.PaymentField.Equals(value) != true)) {
                    this.PaymentField = value;
                    this.RaisePropertyChanged("Payment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] PaymentConditionIds {
            get {
                return this.PaymentConditionIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.PaymentConditionIdsField, value) != true)) {
                    this.PaymentConditionIdsField = value;
                    this.RaisePropertyChanged("PaymentConditionIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] PaymentMethodIds {
            get {
                return this.PaymentMethodIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.PaymentMethodIdsField, value) != true)) {
                    this.PaymentMethodIdsField = value;
                    this.RaisePropertyChanged("PaymentMethodIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] PromotionIds {
            get {
                return this.PromotionIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.PromotionIdsField, value) != true)) {
                    this.PromotionIdsField = value;
                    this.RaisePropertyChanged("PromotionIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ReservePrice {
            get {
                return this.ReservePriceField;
            }
            set {
                if ((this.ReservePriceField.Equals(value) != true)) {
                    this.ReservePriceField = value;
                    this.RaisePropertyChanged("ReservePrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Shipping {
            get {
                return this.ShippingField;
            }
            set {
                if ((this.ShippingField.Equals(value) != true)) {
                    this.ShippingField = value;
                    this.RaisePropertyChanged("Shipping");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get {
                return this.StartDateField;
            }
            set {
                if ((this.StartDateField.Equals(value) != true)) {
                    this.StartDateField = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> StartPrice {
            get {
                return this.StartPriceField;
            }
            set {
                if ((this.StartPriceField.Equals(value) != true)) {
                    this.StartPriceField = value;
                    this.RaisePropertyChanged("StartPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> TemplateId {
            get {
                return this.TemplateIdField;
            }
            set {
                if ((this.TemplateIdField.Equals(value) != true)) {
                    this.TemplateIdField = value;
                    this.RaisePropertyChanged("TemplateId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ViewCount {
            get {
                return this.ViewCountField;
            }
            set {
                if ((this.ViewCountField.Equals(value) != true)) {
                    this.ViewCountField = value;
                    this.RaisePropertyChanged("ViewCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte WarrantyId {
            get {
                return this.WarrantyIdField;
            }
            set {
                if ((this.WarrantyIdField.Equals(value) != true)) {
                    this.WarrantyIdField = value;
                    this.RaisePropertyChanged("WarrantyId");
                }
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleBidInformationResult", Namespace="http://ricardo.contracts")]
    public class ArticleBidInformationResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ArticleCurrentPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ArticleEndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short AvailableQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short BidCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CurrentBuyerIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal CurrentPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal MinimumBidPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal NextMinimumBidPriceField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ArticleCurrentPrice {
            get {
                return this.ArticleCurrentPriceField;
            }
            set {
                if ((this.ArticleCurrentPriceField.Equals(value) != true)) {
                    this.ArticleCurrentPriceField = value;
                    this.RaisePropertyChanged("ArticleCurrentPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ArticleEndDate {
            get {
                return this.ArticleEndDateField;
            }
            set {
                if ((this.ArticleEndDateField.Equals(value) != true)) {
                    this.ArticleEndDateField = value;
                    this.RaisePropertyChanged("ArticleEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short AvailableQuantity {
            get {
                return this.AvailableQuantityField;
            }
            set {
                if ((this.AvailableQuantityField.Equals(value) != true)) {
                    this.AvailableQuantityField = value;
                    this.RaisePropertyChanged("AvailableQuantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short BidCount {
            get {
                return this.BidCountField;
            }
            set {
                if ((this.BidCountField.Equals(value) != true)) {
                    this.BidCountField = value;
                    this.RaisePropertyChanged("BidCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CurrentBuyerId {
            get {
                return this.CurrentBuyerIdField;
            }
            set {
                if ((this.CurrentBuyerIdField.Equals(value) != true)) {
                    this.CurrentBuyerIdField = value;
                    this.RaisePropertyChanged("CurrentBuyerId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CurrentPrice {
            get {
                return this.CurrentPriceField;
            }
            set {
                if ((this.CurrentPriceField.Equals(value) != true)) {
                    this.CurrentPriceField = value;
                    this.RaisePropertyChanged("CurrentPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal MinimumBidPrice {
            get {
                return this.MinimumBidPriceField;
            }
            set {
                if ((this.MinimumBidPriceField.Equals(value) != true)) {
                    this.MinimumBidPriceField = value;
                    this.RaisePropertyChanged("MinimumBidPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NextMinimumBidPrice {
            get {
                return this.NextMinimumBidPriceField;
            }
            set {
                if ((this.NextMinimumBidPriceField.Equals(value) != true)) {
                    this.NextMinimumBidPriceField = value;
                    this.RaisePropertyChanged("NextMinimumBidPrice");
                }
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleRelistInformationResult", Namespace="http://ricardo.contracts")]
    public class ArticleRelistInformationResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ArticleDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte DurationAmountChangesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsRelistSoldOutField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaxRelistCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RelistCountField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ArticleDuration {
            get {
                return this.ArticleDurationField;
            }
            set {
                if ((this.ArticleDurationField.Equals(value) != true)) {
                    this.ArticleDurationField = value;
                    this.RaisePropertyChanged("ArticleDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte DurationAmountChanges {
            get {
                return this.DurationAmountChangesField;
            }
            set {
                if ((this.DurationAmountChangesField.Equals(value) != true)) {
                    this.DurationAmountChangesField = value;
                    this.RaisePropertyChanged("DurationAmountChanges");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRelistSoldOut {
            get {
                return this.IsRelistSoldOutField;
            }
            set {
                if ((this.IsRelistSoldOutField.Equals(value) != true)) {
                    this.IsRelistSoldOutField = value;
                    this.RaisePropertyChanged("IsRelistSoldOut");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxRelistCount {
            get {
                return this.MaxRelistCountField;
            }
            set {
                if ((this.MaxRelistCountField.Equals(value) != true)) {
                    this.MaxRelistCountField = value;
                    this.RaisePropertyChanged("MaxRelistCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RelistCount {
            get {
                return this.RelistCountField;
            }
            set {
                if ((this.RelistCountField.Equals(value) != true)) {
                    this.RelistCountField = value;
                    this.RaisePropertyChanged("RelistCount");
                }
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SellerInformationResult", Namespace="http://ricardo.contracts")]
    public class SellerInformationResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerAddress1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerAddress2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerCityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerCompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SellerCountryIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerFirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerFormatedRegionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SellerIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerLastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerMobileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerNickField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerPhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SellerPositiveRatingRatioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerPostalBoxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SellerRatingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SellerRatingScoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SellerRatingTotalMarksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerStreetNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SellerType SellerTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerZipCodeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerAddress1 {
            get {
                return this.SellerAddress1Field;
            }
            set {
                if ((object.ReferenceEquals(this.SellerAddress1Field, value) != true)) {
                    this.SellerAddress1Field = value;
                    this.RaisePropertyChanged("SellerAddress1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerAddress2 {
            get {
                return this.SellerAddress2Field;
            }
            set {
                if ((object.ReferenceEquals(this.SellerAddress2Field, value) != true)) {
                    this.SellerAddress2Field = value;
                    this.RaisePropertyChanged("SellerAddress2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerCity {
            get {
                return this.SellerCityField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerCityField, value) != true)) {
                    this.SellerCityField = value;
                    this.RaisePropertyChanged("SellerCity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerCompanyName {
            get {
                return this.SellerCompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerCompanyNameField, value) != true)) {
                    this.SellerCompanyNameField = value;
                    this.RaisePropertyChanged("SellerCompanyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SellerCountryId {
            get {
                return this.SellerCountryIdField;
            }
            set {
                if ((this.SellerCountryIdField.Equals(value) != true)) {
                    this.SellerCountryIdField = value;
                    this.RaisePropertyChanged("SellerCountryId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerEmail {
            get {
                return this.SellerEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerEmailField, value) != true)) {
                    this.SellerEmailField = value;
                    this.RaisePropertyChanged("SellerEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerFirstName {
            get {
                return this.SellerFirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerFirstNameField, value) != true)) {
                    this.SellerFirstNameField = value;
                    this.RaisePropertyChanged("SellerFirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerFormatedRegion {
            get {
                return this.SellerFormatedRegionField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerFormatedRegionField, value) != true)) {
                    this.SellerFormatedRegionField = value;
                    this.RaisePropertyChanged("SellerFormatedRegion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SellerId {
            get {
                return this.SellerIdField;
            }
            set {
                if ((this.SellerIdField.Equals(value) != true)) {
                    this.SellerIdField = value;
                    this.RaisePropertyChanged("SellerId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerLastName {
            get {
                return this.SellerLastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerLastNameField, value) != true)) {
                    this.SellerLastNameField = value;
                    this.RaisePropertyChanged("SellerLastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerMobile {
            get {
                return this.SellerMobileField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerMobileField, value) != true)) {
                    this.SellerMobileField = value;
                    this.RaisePropertyChanged("SellerMobile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerNick {
            get {
                return this.SellerNickField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerNickField, value) != true)) {
                    this.SellerNickField = value;
                    this.RaisePropertyChanged("SellerNick");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerPhone {
            get {
                return this.SellerPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerPhoneField, value) != true)) {
                    this.SellerPhoneField = value;
                    this.RaisePropertyChanged("SellerPhone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SellerPositiveRatingRatio {
            get {
                return this.SellerPositiveRatingRatioField;
            }
            set {
                if ((this.SellerPositiveRatingRatioField.Equals(value) != true)) {
                    this.SellerPositiveRatingRatioField = value;
                    this.RaisePropertyChanged("SellerPositiveRatingRatio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerPostalBox {
            get {
                return this.SellerPostalBoxField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerPostalBoxField, value) != true)) {
                    this.SellerPostalBoxField = value;
                    this.RaisePropertyChanged("SellerPostalBox");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SellerRating {
            get {
                return this.SellerRatingField;
            }
            set {
                if ((this.SellerRatingField.Equals(value) != true)) {
                    this.SellerRatingField = value;
                    this.RaisePropertyChanged("SellerRating");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SellerRatingScore {
            get {
                return this.SellerRatingScoreField;
            }
            set {
                if ((this.SellerRatingScoreField.Equals(value) != true)) {
                    this.SellerRatingScoreField = value;
                    this.RaisePropertyChanged("SellerRatingScore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SellerRatingTotalMarks {
            get {
                return this.SellerRatingTotalMarksField;
            }
            set {
                if ((this.SellerRatingTotalMarksField.Equals(value) != true)) {
                    this.SellerRatingTotalMarksField = value;
                    this.RaisePropertyChanged("SellerRatingTotalMarks");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerStreetNumber {
            get {
                return this.SellerStreetNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerStreetNumberField, value) != true)) {
                    this.SellerStreetNumberField = value;
                    this.RaisePropertyChanged("SellerStreetNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SellerType SellerType {
            get {
                return this.SellerTypeField;
            }
            set {
                if ((this.SellerTypeField.Equals(value) != true)) {
                    this.SellerTypeField = value;
                    this.RaisePropertyChanged("SellerType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerZipCode {
            get {
                return this.SellerZipCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerZipCodeField, value) != true)) {
                    this.SellerZipCodeField = value;
                    this.RaisePropertyChanged("SellerZipCode");
                }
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
