namespace Marketplace.RicardoArticle {
    using System.Runtime.Serialization;
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDisplayArticleParameter", Namespace="http://ricardo.contracts")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Marketplace.RicardoArticle.GetDisplayBrandingArticleParameter))]
    public partial class GetDisplayArticleParameter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ArticleIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ArticleInListIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ArticleInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ArticleLogsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BidHistoryMaxSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BidInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DeliveriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DescriptionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool InternalReferencesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsArchivedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsPlannedArticleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ListIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PicturesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool QuestionsAnswersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RelistInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SellerInformationField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ArticleInListId {
            get {
                return this.ArticleInListIdField;
            }
            set {
                if ((this.ArticleInListIdField.Equals(value) != true)) {
                    this.ArticleInListIdField = value;
                    this.RaisePropertyChanged("ArticleInListId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ArticleInformation {
            get {
                return this.ArticleInformationField;
            }
            set {
                if ((this.ArticleInformationField.Equals(value) != true)) {
                    this.ArticleInformationField = value;
                    this.RaisePropertyChanged("ArticleInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ArticleLogs {
            get {
                return this.ArticleLogsField;
            }
            set {
                if ((this.ArticleLogsField.Equals(value) != true)) {
                    this.ArticleLogsField = value;
                    this.RaisePropertyChanged("ArticleLogs");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BidHistoryMaxSize {
            get {
                return this.BidHistoryMaxSizeField;
            }
            set {
                if ((this.BidHistoryMaxSizeField.Equals(value) != true)) {
                    this.BidHistoryMaxSizeField = value;
                    this.RaisePropertyChanged("BidHistoryMaxSize");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BidInformation {
            get {
                return this.BidInformationField;
            }
            set {
                if ((this.BidInformationField.Equals(value) != true)) {
                    this.BidInformationField = value;
                    this.RaisePropertyChanged("BidInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Deliveries {
            get {
                return this.DeliveriesField;
            }
            set {
                if ((this.DeliveriesField.Equals(value) != true)) {
                    this.DeliveriesField = value;
                    this.RaisePropertyChanged("Deliveries");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Descriptions {
            get {
                return this.DescriptionsField;
            }
            set {
                if ((this.DescriptionsField.Equals(value) != true)) {
                    this.DescriptionsField = value;
                    this.RaisePropertyChanged("Descriptions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool InternalReferences {
            get {
                return this.InternalReferencesField;
            }
            set {
                if ((this.InternalReferencesField.Equals(value) != true)) {
                    this.InternalReferencesField = value;
                    this.RaisePropertyChanged("InternalReferences");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsArchived {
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
        public bool IsPlannedArticle {
            get {
                return this.IsPlannedArticleField;
            }
            set {
                if ((this.IsPlannedArticleField.Equals(value) != true)) {
                    this.IsPlannedArticleField = value;
                    this.RaisePropertyChanged("IsPlannedArticle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ListId {
            get {
                return this.ListIdField;
            }
            set {
                if ((this.ListIdField.Equals(value) != true)) {
                    this.ListIdField = value;
                    this.RaisePropertyChanged("ListId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Pictures {
            get {
                return this.PicturesField;
            }
            set {
                if ((this.PicturesField.Equals(value) != true)) {
                    this.PicturesField = value;
                    this.RaisePropertyChanged("Pictures");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool QuestionsAnswers {
            get {
                return this.QuestionsAnswersField;
            }
            set {
                if ((this.QuestionsAnswersField.Equals(value) != true)) {
                    this.QuestionsAnswersField = value;
                    this.RaisePropertyChanged("QuestionsAnswers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RelistInformation {
            get {
                return this.RelistInformationField;
            }
            set {
                if ((this.RelistInformationField.Equals(value) != true)) {
                    this.RelistInformationField = value;
                    this.RaisePropertyChanged("RelistInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SellerInformation {
            get {
                return this.SellerInformationField;
            }
            set {
                if ((this.SellerInformationField.Equals(value) != true)) {
                    this.SellerInformationField = value;
                    this.RaisePropertyChanged("SellerInformation");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDisplayBrandingArticleParameter", Namespace="http://ricardo.contracts")]
    [System.SerializableAttribute()]
    public partial class GetDisplayBrandingArticleParameter : GetDisplayArticleParameter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BrandingDetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContactFormMessagesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BrandingDetails {
            get {
                return this.BrandingDetailsField;
            }
            set {
                if ((this.BrandingDetailsField.Equals(value) != true)) {
                    this.BrandingDetailsField = value;
                    this.RaisePropertyChanged("BrandingDetails");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ContactFormMessages {
            get {
                return this.ContactFormMessagesField;
            }
            set {
                if ((this.ContactFormMessagesField.Equals(value) != true)) {
                    this.ContactFormMessagesField = value;
                    this.RaisePropertyChanged("ContactFormMessages");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDisplayArticleResult", Namespace="http://ricardo.contracts")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Marketplace.RicardoArticle.GetDisplayBrandingArticleResult))]
    public partial class GetDisplayArticleResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.ArticleInformationResult ArticleInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.ArticleLogResult[] ArticleLogsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.BidHistoryResult[] BidHistoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.ArticleBidInformationResult BidInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.ArticleDeliveryResult[] DeliveriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.ArticleDescriptionResult[] DescriptionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.ArticleInternalReferenceResult[] InternalReferencesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MainPictureIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.ArticlePictureResult[] PicturesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.QuestionAnswerResult[] QuestionsAnswersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.ArticleRelistInformationResult RelistInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.RicardoArticle.SellerInformationResult SellerInformationField;
        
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
        public Marketplace.RicardoArticle.ArticleInformationResult ArticleInformation {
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
        public Marketplace.RicardoArticle.ArticleLogResult[] ArticleLogs {
            get {
                return this.ArticleLogsField;
            }
            set {
                if ((object.ReferenceEquals(this.ArticleLogsField, value) != true)) {
                    this.ArticleLogsField = value;
                    this.RaisePropertyChanged("ArticleLogs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.RicardoArticle.BidHistoryResult[] BidHistory {
            get {
                return this.BidHistoryField;
            }
            set {
                if ((object.ReferenceEquals(this.BidHistoryField, value) != true)) {
                    this.BidHistoryField = value;
                    this.RaisePropertyChanged("BidHistory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.RicardoArticle.ArticleBidInformationResult BidInformation {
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
        public Marketplace.RicardoArticle.ArticleDeliveryResult[] Deliveries {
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
        public Marketplace.RicardoArticle.ArticleDescriptionResult[] Descriptions {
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
        public Marketplace.RicardoArticle.ArticleInternalReferenceResult[] InternalReferences {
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
        public Marketplace.RicardoArticle.ArticlePictureResult[] Pictures {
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
        public Marketplace.RicardoArticle.QuestionAnswerResult[] QuestionsAnswers {
            get {
                return this.QuestionsAnswersField;
            }
            set {
                if ((object.ReferenceEquals(this.QuestionsAnswersField, value) != true)) {
                    this.QuestionsAnswersField = value;
                    this.RaisePropertyChanged("QuestionsAnswers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.RicardoArticle.ArticleRelistInformationResult RelistInformation {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.RicardoArticle.SellerInformationResult SellerInformation {
            get {
                return this.SellerInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerInformationField, value) != true)) {
                    this.SellerInformationField = value;
                    this.RaisePropertyChanged("SellerInformation");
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
