namespace Marketplace.RicardoSellerAccount {
    using Marketplace.RicardoArticle;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSoldArticlesParameter", Namespace="http://ricardo.contracts")]
    public class GetSoldArticlesParameter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<int> ArticleIdFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] ArticleIdsFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ArticleTitleFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private ArticleTypeFilter ArticleTypeFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool AscendingSortField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] ExcludedArticleIdsFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] ExcludedTransactionIdsFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string InternalReferenceFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<bool> IsArchivedField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsCompletedTransactionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string LastnameFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<System.DateTime> MaximumEndDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<System.DateTime> MinimumEndDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string NicknameFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int PageNumberField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int PageSizeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private PaidStatusFilter PaidStatusFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private ShippedStatusFilter ShippedStatusFilterField;
        
        [System.Runtime.Serialization.OptionalField()]
        private SoldArticlesSortBy SortByField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] TransactionIdsFilterField;
        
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
        public System.Nullable<int> ArticleIdFilter {
            get {
                return this.ArticleIdFilterField;
            }
            set {
                if ((this.ArticleIdFilterField.Equals(value) != true)) {
                    this.ArticleIdFilterField = value;
                    this.RaisePropertyChanged("ArticleIdFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] ArticleIdsFilter {
            get {
                return this.ArticleIdsFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.ArticleIdsFilterField, value) != true)) {
                    this.ArticleIdsFilterField = value;
                    this.RaisePropertyChanged("ArticleIdsFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArticleTitleFilter {
            get {
                return this.ArticleTitleFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.ArticleTitleFilterField, value) != true)) {
                    this.ArticleTitleFilterField = value;
                    this.RaisePropertyChanged("ArticleTitleFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArticleTypeFilter ArticleTypeFilter {
            get {
                return this.ArticleTypeFilterField;
            }
            set {
                if ((this.ArticleTypeFilterField.Equals(value) != true)) {
                    this.ArticleTypeFilterField = value;
                    this.RaisePropertyChanged("ArticleTypeFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AscendingSort {
            get {
                return this.AscendingSortField;
            }
            set {
                if ((this.AscendingSortField.Equals(value) != true)) {
                    this.AscendingSortField = value;
                    this.RaisePropertyChanged("AscendingSort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] ExcludedArticleIdsFilter {
            get {
                return this.ExcludedArticleIdsFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludedArticleIdsFilterField, value) != true)) {
                    this.ExcludedArticleIdsFilterField = value;
                    this.RaisePropertyChanged("ExcludedArticleIdsFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] ExcludedTransactionIdsFilter {
            get {
                return this.ExcludedTransactionIdsFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludedTransactionIdsFilterField, value) != true)) {
                    this.ExcludedTransactionIdsFilterField = value;
                    this.RaisePropertyChanged("ExcludedTransactionIdsFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InternalReferenceFilter {
            get {
                return this.InternalReferenceFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.InternalReferenceFilterField, value) != true)) {
                    this.InternalReferenceFilterField = value;
                    this.RaisePropertyChanged("InternalReferenceFilter");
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
        public bool IsCompletedTransaction {
            get {
                return this.IsCompletedTransactionField;
            }
            set {
                if ((this.IsCompletedTransactionField.Equals(value) != true)) {
                    this.IsCompletedTransactionField = value;
                    this.RaisePropertyChanged("IsCompletedTransaction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastnameFilter {
            get {
                return this.LastnameFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.LastnameFilterField, value) != true)) {
                    this.LastnameFilterField = value;
                    this.RaisePropertyChanged("LastnameFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaximumEndDate {
            get {
                return this.MaximumEndDateField;
            }
            set {
                if ((this.MaximumEndDateField.Equals(value) != true)) {
                    this.MaximumEndDateField = value;
                    this.RaisePropertyChanged("MaximumEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinimumEndDate {
            get {
                return this.MinimumEndDateField;
            }
            set {
                if ((this.MinimumEndDateField.Equals(value) != true)) {
                    this.MinimumEndDateField = value;
                    this.RaisePropertyChanged("MinimumEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NicknameFilter {
            get {
                return this.NicknameFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.NicknameFilterField, value) != true)) {
                    this.NicknameFilterField = value;
                    this.RaisePropertyChanged("NicknameFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PageNumber {
            get {
                return this.PageNumberField;
            }
            set {
                if ((this.PageNumberField.Equals(value) != true)) {
                    this.PageNumberField = value;
                    this.RaisePropertyChanged("PageNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PageSize {
            get {
                return this.PageSizeField;
            }
            set {
                if ((this.PageSizeField.Equals(value) != true)) {
                    this.PageSizeField = value;
                    this.RaisePropertyChanged("PageSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PaidStatusFilter PaidStatusFilter {
            get {
                return this.PaidStatusFilterField;
            }
            set {
                if ((this.PaidStatusFilterField.Equals(value) != true)) {
                    this.PaidStatusFilterField = value;
                    this.RaisePropertyChanged("PaidStatusFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ShippedStatusFilter ShippedStatusFilter {
            get {
                return this.ShippedStatusFilterField;
            }
            set {
                if ((this.ShippedStatusFilterField.Equals(value) != true)) {
                    this.ShippedStatusFilterField = value;
                    this.RaisePropertyChanged("ShippedStatusFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SoldArticlesSortBy SortBy {
            get {
                return this.SortByField;
            }
            set {
                if ((this.SortByField.Equals(value) != true)) {
                    this.SortByField = value;
                    this.RaisePropertyChanged("SortBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] TransactionIdsFilter {
            get {
                return this.TransactionIdsFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.TransactionIdsFilterField, value) != true)) {
                    this.TransactionIdsFilterField = value;
                    this.RaisePropertyChanged("TransactionIdsFilter");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSoldArticlesResult", Namespace="http://ricardo.contracts")]
    public class GetSoldArticlesResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private SoldArticleResult[] SoldArticlesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int TotalLinesField;
        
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
        public SoldArticleResult[] SoldArticles {
            get {
                return this.SoldArticlesField;
            }
            set {
                if ((object.ReferenceEquals(this.SoldArticlesField, value) != true)) {
                    this.SoldArticlesField = value;
                    this.RaisePropertyChanged("SoldArticles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalLines {
            get {
                return this.TotalLinesField;
            }
            set {
                if ((this.TotalLinesField.Equals(value) != true)) {
                    this.TotalLinesField = value;
                    this.RaisePropertyChanged("TotalLines");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SoldArticleResult", Namespace="http://ricardo.contracts")]
    public class SoldArticleResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int ArticleConditionIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int ArticleIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private ArticleInternalReferenceResult[] ArticleInternalReferencesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ArticleSubTitleField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ArticleTitleField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int AvailabilityIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private short AvailableQuantityField;
        
        [System.Runtime.Serialization.OptionalField()]
        private short BidCountField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<decimal> BuyNowPriceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int CategoryIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int CategoryTypeIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private decimal DeliveryCostField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string DeliveryDescriptionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private byte DeliveryIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string DeliveryTextField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime EndDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int ImagesCountField;
        
        [System.Runtime.Serialization.OptionalField()]
        private decimal IncrementField;
        
        [System.Runtime.Serialization.OptionalField()]
        private short InitialQuantityField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsAuctionWithBuyNowField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsBuyNowField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsCumulativeShippingField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsDeliveryFreeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int MainLanguageIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private ArticlePictureResult MainPictureField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long ObserverCountField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string OtherPaymentMethodTextField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int PackageSizeIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PackageSizeTextField;
        
        [System.Runtime.Serialization.OptionalField()]
        private byte[] PaymentConditionIdsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PaymentConditionTextField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PaymentDescriptionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] PaymentMethodIdsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime StartDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private short TemplateIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private SellerTransactionResult TransactionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int ViewCountField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string WarrantyDescriptionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<decimal> WinningBidPriceField;
        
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
        public int ArticleConditionId {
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
        public ArticleInternalReferenceResult[] ArticleInternalReferences {
            get {
                return this.ArticleInternalReferencesField;
            }
            set {
                if ((object.ReferenceEquals(this.ArticleInternalReferencesField, value) != true)) {
                    this.ArticleInternalReferencesField = value;
                    this.RaisePropertyChanged("ArticleInternalReferences");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArticleSubTitle {
            get {
                return this.ArticleSubTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.ArticleSubTitleField, value) != true)) {
                    this.ArticleSubTitleField = value;
                    this.RaisePropertyChanged("ArticleSubTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArticleTitle {
            get {
                return this.ArticleTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.ArticleTitleField, value) != true)) {
                    this.ArticleTitleField = value;
                    this.RaisePropertyChanged("ArticleTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AvailabilityId {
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
        public decimal DeliveryCost {
            get {
                return this.DeliveryCostField;
            }
            set {
                if ((this.DeliveryCostField.Equals(value) != true)) {
                    this.DeliveryCostField = value;
                    this.RaisePropertyChanged("DeliveryCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeliveryDescription {
            get {
                return this.DeliveryDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DeliveryDescriptionField, value) != true)) {
                    this.DeliveryDescriptionField = value;
                    this.RaisePropertyChanged("DeliveryDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte DeliveryId {
            get {
                return this.DeliveryIdField;
            }
            set {
                if ((this.DeliveryIdField.Equals(value) != true)) {
                    this.DeliveryIdField = value;
                    this.RaisePropertyChanged("DeliveryId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeliveryText {
            get {
                return this.DeliveryTextField;
            }
            set {
                if ((object.ReferenceEquals(this.DeliveryTextField, value) != true)) {
                    this.DeliveryTextField = value;
                    this.RaisePropertyChanged("DeliveryText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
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
        public int ImagesCount {
            get {
                return this.ImagesCountField;
            }
            set {
                if ((this.ImagesCountField.Equals(value) != true)) {
                    this.ImagesCountField = value;
                    this.RaisePropertyChanged("ImagesCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Increment {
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
        public bool IsAuctionWithBuyNow {
            get {
                return this.IsAuctionWithBuyNowField;
            }
            set {
                if ((this.IsAuctionWithBuyNowField.Equals(value) != true)) {
                    this.IsAuctionWithBuyNowField = value;
                    this.RaisePropertyChanged("IsAuctionWithBuyNow");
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
        public bool IsCumulativeShipping {
            get {
                return this.IsCumulativeShippingField;
            }
            set {
                if ((this.IsCumulativeShippingField.Equals(value) != true)) {
                    this.IsCumulativeShippingField = value;
                    this.RaisePropertyChanged("IsCumulativeShipping");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeliveryFree {
            get {
                return this.IsDeliveryFreeField;
            }
            set {
                if ((this.IsDeliveryFreeField.Equals(value) != true)) {
                    this.IsDeliveryFreeField = value;
                    this.RaisePropertyChanged("IsDeliveryFree");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MainLanguageId {
            get {
                return this.MainLanguageIdField;
            }
            set {
                if ((this.MainLanguageIdField.Equals(value) != true)) {
                    this.MainLanguageIdField = value;
                    this.RaisePropertyChanged("MainLanguageId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArticlePictureResult MainPicture {
            get {
                return this.MainPictureField;
            }
            set {
                if ((object.ReferenceEquals(this.MainPictureField, value) != true)) {
                    this.MainPictureField = value;
                    this.RaisePropertyChanged("MainPicture");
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
        public string OtherPaymentMethodText {
            get {
                return this.OtherPaymentMethodTextField;
            }
            set {
                if ((object.ReferenceEquals(this.OtherPaymentMethodTextField, value) != true)) {
                    this.OtherPaymentMethodTextField = value;
                    this.RaisePropertyChanged("OtherPaymentMethodText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PackageSizeId {
            get {
                return this.PackageSizeIdField;
            }
            set {
                if ((this.PackageSizeIdField.Equals(value) != true)) {
                    this.PackageSizeIdField = value;
                    this.RaisePropertyChanged("PackageSizeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PackageSizeText {
            get {
                return this.PackageSizeTextField;
            }
            set {
                if ((object.ReferenceEquals(this.PackageSizeTextField, value) != true)) {
                    this.PackageSizeTextField = value;
                    this.RaisePropertyChanged("PackageSizeText");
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
        public string PaymentConditionText {
            get {
                return this.PaymentConditionTextField;
            }
            set {
                if ((object.ReferenceEquals(this.PaymentConditionTextField, value) != true)) {
                    this.PaymentConditionTextField = value;
                    this.RaisePropertyChanged("PaymentConditionText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentDescription {
            get {
                return this.PaymentDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.PaymentDescriptionField, value) != true)) {
                    this.PaymentDescriptionField = value;
                    this.RaisePropertyChanged("PaymentDescription");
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
        public short TemplateId {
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
        public SellerTransactionResult Transaction {
            get {
                return this.TransactionField;
            }
            set {
                if ((object.ReferenceEquals(this.TransactionField, value) != true)) {
                    this.TransactionField = value;
                    this.RaisePropertyChanged("Transaction");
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
        public string WarrantyDescription {
            get {
                return this.WarrantyDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.WarrantyDescriptionField, value) != true)) {
                    this.WarrantyDescriptionField = value;
                    this.RaisePropertyChanged("WarrantyDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> WinningBidPrice {
            get {
                return this.WinningBidPriceField;
            }
            set {
                if ((this.WinningBidPriceField.Equals(value) != true)) {
                    this.WinningBidPriceField = value;
                    this.RaisePropertyChanged("WinningBidPrice");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUnsoldArticleParameter", Namespace="http://ricardo.contracts")]
    public class GetUnsoldArticleParameter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int ArticleIdField;
        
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
