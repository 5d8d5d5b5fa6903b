namespace Marketplace.RicardoSellerAccount {
    using Marketplace.RicardoArticle;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUnsoldArticleResult", Namespace="http://ricardo.contracts")]
    public class GetUnsoldArticleResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticleInformationResult ArticleInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticleBidInformationResult BidInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticleDeliveryResult[] DeliveriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticleDescriptionResult[] DescriptionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticleInternalReferenceResult[] InternalReferencesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MainPictureIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticlePictureResult[] PicturesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticleRelistInformationResult RelistInformationField;
        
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
        public ArticleInformationResult ArticleInformation {
            get {
                return this.ArticleInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.ArticleInformationField, value) != true)) {
                    this.ArticleInformationField = value;
                    this.RaisePropertyChanged("ArticleInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArticleBidInformationResult BidInformation {
            get {
                return this.BidInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.BidInformationField, value) != true)) {
                    this.BidInformationField = value;
                    this.RaisePropertyChanged("BidInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArticleDeliveryResult[] Deliveries {
            get {
                return this.DeliveriesField;
            }
            set {
                if ((object.ReferenceEquals(this.DeliveriesField, value) != true)) {
                    this.DeliveriesField = value;
                    this.RaisePropertyChanged("Deliveries");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArticleDescriptionResult[] Descriptions {
            get {
                return this.DescriptionsField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionsField, value) != true)) {
                    this.DescriptionsField = value;
                    this.RaisePropertyChanged("Descriptions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArticleInternalReferenceResult[] InternalReferences {
            get {
                return this.InternalReferencesField;
            }
            set {
                if ((object.ReferenceEquals(this.InternalReferencesField, value) != true)) {
                    this.InternalReferencesField = value;
                    this.RaisePropertyChanged("InternalReferences");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MainPictureId {
            get {
                return this.MainPictureIdField;
            }
            set {
                if ((this.MainPictureIdField.Equals(value) != true)) {
                    this.MainPictureIdField = value;
                    this.RaisePropertyChanged("MainPictureId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArticlePictureResult[] Pictures {
            get {
                return this.PicturesField;
            }
            set {
                if ((object.ReferenceEquals(this.PicturesField, value) != true)) {
                    this.PicturesField = value;
                    this.RaisePropertyChanged("Pictures");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArticleRelistInformationResult RelistInformation {
            get {
                return this.RelistInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.RelistInformationField, value) != true)) {
                    this.RelistInformationField = value;
                    this.RaisePropertyChanged("RelistInformation");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUnsoldArticlesParameter", Namespace="http://ricardo.contracts")]
    public class GetUnsoldArticlesParameter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ArticleIdFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] ArticleIdsFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ArticleTitleFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticleTypeFilter ArticleTypeFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AscendingSortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InternalReferenceFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> IsArchivedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime MinimumEndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PageNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PageSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UnsoldArticlesSortBy SortByField;
        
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
        public System.DateTime MinimumEndDate {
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
        public UnsoldArticlesSortBy SortBy {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUnsoldArticlesResult", Namespace="http://ricardo.contracts")]
    public class GetUnsoldArticlesResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalLinesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UnsoldArticleResult[] UnsoldArticlesField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UnsoldArticleResult[] UnsoldArticles {
            get {
                return this.UnsoldArticlesField;
            }
            set {
                if ((object.ReferenceEquals(this.UnsoldArticlesField, value) != true)) {
                    this.UnsoldArticlesField = value;
                    this.RaisePropertyChanged("UnsoldArticles");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="UnsoldArticleResult", Namespace="http://ricardo.contracts")]
    public class UnsoldArticleResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ArticleConditionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ArticleIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticleInternalReferenceResult[] ArticleInternalReferencesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ArticleTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AvailabilityIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> AvailableQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> BidCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> BuyNowPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CategoryIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CategoryTypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal DeliveryCostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeliveryDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte DeliveryIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeliveryTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> EndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ImagesCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal IncrementField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAuctionWithBuyNowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsBuyNowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsCumulativeShippingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MainLanguageIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArticlePictureResult MainPictureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> ObserverCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OtherPaymentMethodTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PackageSizeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PackageSizeTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] PaymentConditionIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PaymentConditionTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PaymentDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] PaymentMethodIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] PromotionIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> StartDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> StartPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short TemplateIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ViewCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WarrantyDescriptionField;
        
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
        public System.Nullable<short> AvailableQuantity {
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
        public System.Nullable<short> BidCount {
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
        public System.Nullable<int> Duration {
            get {
                return this.DurationField;
            }
            set {
                if ((this.DurationField.Equals(value) != true)) {
                    this.DurationField = value;
                    this.RaisePropertyChanged("Duration");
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
        public System.Nullable<long> ObserverCount {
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
        public System.Nullable<System.DateTime> StartDate {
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
