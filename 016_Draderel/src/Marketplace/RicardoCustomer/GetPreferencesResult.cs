namespace Marketplace.RicardoCustomer {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetPreferencesResult", Namespace="http://ricardo.contracts")]
    [System.SerializableAttribute()]
    public class GetPreferencesResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AccountAllTransactionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ArticleSuggestionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte BuyNowMinimumRatingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsRegisteredToQxlInboxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailArticleRelistedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailArticleSoldField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailArticleUnsoldField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailAutomaticBidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailBidPlacedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailBidReceivedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailBuyerListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailBuyerRatingToGiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailClassifiedEndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailFirstBidReceivedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailHighestBidder24HoursBeforeEndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailNewArticleListedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailOverbidField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailOverbidClosedArticleField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailPaymentReceivedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailPreferedSellerNewArticleField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailRatingReceivedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailSellerRatingToGiveField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MailUnrelistedArticleForSevenDaysField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NewsletterField;
        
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
        public bool AccountAllTransactions {
            get {
                return this.AccountAllTransactionsField;
            }
            set {
                if ((this.AccountAllTransactionsField.Equals(value) != true)) {
                    this.AccountAllTransactionsField = value;
                    this.RaisePropertyChanged("AccountAllTransactions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ArticleSuggestion {
            get {
                return this.ArticleSuggestionField;
            }
            set {
                if ((this.ArticleSuggestionField.Equals(value) != true)) {
                    this.ArticleSuggestionField = value;
                    this.RaisePropertyChanged("ArticleSuggestion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte BuyNowMinimumRating {
            get {
                return this.BuyNowMinimumRatingField;
            }
            set {
                if ((this.BuyNowMinimumRatingField.Equals(value) != true)) {
                    this.BuyNowMinimumRatingField = value;
                    this.RaisePropertyChanged("BuyNowMinimumRating");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRegisteredToQxlInbox {
            get {
                return this.IsRegisteredToQxlInboxField;
            }
            set {
                if ((this.IsRegisteredToQxlInboxField.Equals(value) != true)) {
                    this.IsRegisteredToQxlInboxField = value;
                    this.RaisePropertyChanged("IsRegisteredToQxlInbox");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailArticleRelisted {
            get {
                return this.MailArticleRelistedField;
            }
            set {
                if ((this.MailArticleRelistedField.Equals(value) != true)) {
                    this.MailArticleRelistedField = value;
                    this.RaisePropertyChanged("MailArticleRelisted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailArticleSold {
            get {
                return this.MailArticleSoldField;
            }
            set {
                if ((this.MailArticleSoldField.Equals(value) != true)) {
                    this.MailArticleSoldField = value;
                    this.RaisePropertyChanged("MailArticleSold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailArticleUnsold {
            get {
                return this.MailArticleUnsoldField;
            }
            set {
                if ((this.MailArticleUnsoldField.Equals(value) != true)) {
                    this.MailArticleUnsoldField = value;
                    this.RaisePropertyChanged("MailArticleUnsold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailAutomaticBid {
            get {
                return this.MailAutomaticBidField;
            }
            set {
                if ((this.MailAutomaticBidField.Equals(value) != true)) {
                    this.MailAutomaticBidField = value;
                    this.RaisePropertyChanged("MailAutomaticBid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailBidPlaced {
            get {
                return this.MailBidPlacedField;
            }
            set {
                if ((this.MailBidPlacedField.Equals(value) != true)) {
                    this.MailBidPlacedField = value;
                    this.RaisePropertyChanged("MailBidPlaced");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailBidReceived {
            get {
                return this.MailBidReceivedField;
            }
            set {
                if ((this.MailBidReceivedField.Equals(value) != true)) {
                    this.MailBidReceivedField = value;
                    this.RaisePropertyChanged("MailBidReceived");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailBuyerList {
            get {
                return this.MailBuyerListField;
            }
            set {
                if ((this.MailBuyerListField.Equals(value) != true)) {
                    this.MailBuyerListField = value;
                    this.RaisePropertyChanged("MailBuyerList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailBuyerRatingToGive {
            get {
                return this.MailBuyerRatingToGiveField;
            }
            set {
                if ((this.MailBuyerRatingToGiveField.Equals(value) != true)) {
                    this.MailBuyerRatingToGiveField = value;
                    this.RaisePropertyChanged("MailBuyerRatingToGive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailClassifiedEnd {
            get {
                return this.MailClassifiedEndField;
            }
            set {
                if ((this.MailClassifiedEndField.Equals(value) != true)) {
                    this.MailClassifiedEndField = value;
                    this.RaisePropertyChanged("MailClassifiedEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailFirstBidReceived {
            get {
                return this.MailFirstBidReceivedField;
            }
            set {
                if ((this.MailFirstBidReceivedField.Equals(value) != true)) {
                    this.MailFirstBidReceivedField = value;
                    this.RaisePropertyChanged("MailFirstBidReceived");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailHighestBidder24HoursBeforeEnd {
            get {
                return this.MailHighestBidder24HoursBeforeEndField;
            }
            set {
                if ((this.MailHighestBidder24HoursBeforeEndField.Equals(value) != true)) {
                    this.MailHighestBidder24HoursBeforeEndField = value;
                    this.RaisePropertyChanged("MailHighestBidder24HoursBeforeEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailNewArticleListed {
            get {
                return this.MailNewArticleListedField;
            }
            set {
                if ((this.MailNewArticleListedField.Equals(value) != true)) {
                    this.MailNewArticleListedField = value;
                    this.RaisePropertyChanged("MailNewArticleListed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailOverbid {
            get {
                return this.MailOverbidField;
            }
            set {
                if ((this.MailOverbidField.Equals(value) != true)) {
                    this.MailOverbidField = value;
                    this.RaisePropertyChanged("MailOverbid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailOverbidClosedArticle {
            get {
                return this.MailOverbidClosedArticleField;
            }
            set {
                if ((this.MailOverbidClosedArticleField.Equals(value) != true)) {
                    this.MailOverbidClosedArticleField = value;
                    this.RaisePropertyChanged("MailOverbidClosedArticle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailPaymentReceived {
            get {
                return this.MailPaymentReceivedField;
            }
            set {
                if ((this.MailPaymentReceivedField.Equals(value) != true)) {
                    this.MailPaymentReceivedField = value;
                    this.RaisePropertyChanged("MailPaymentReceived");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailPreferedSellerNewArticle {
            get {
                return this.MailPreferedSellerNewArticleField;
            }
            set {
                if ((this.MailPreferedSellerNewArticleField.Equals(value) != true)) {
                    this.MailPreferedSellerNewArticleField = value;
                    this.RaisePropertyChanged("MailPreferedSellerNewArticle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailRatingReceived {
            get {
                return this.MailRatingReceivedField;
            }
            set {
                if ((this.MailRatingReceivedField.Equals(value) != true)) {
                    this.MailRatingReceivedField = value;
                    this.RaisePropertyChanged("MailRatingReceived");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailSellerRatingToGive {
            get {
                return this.MailSellerRatingToGiveField;
            }
            set {
                if ((this.MailSellerRatingToGiveField.Equals(value) != true)) {
                    this.MailSellerRatingToGiveField = value;
                    this.RaisePropertyChanged("MailSellerRatingToGive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MailUnrelistedArticleForSevenDays {
            get {
                return this.MailUnrelistedArticleForSevenDaysField;
            }
            set {
                if ((this.MailUnrelistedArticleForSevenDaysField.Equals(value) != true)) {
                    this.MailUnrelistedArticleForSevenDaysField = value;
                    this.RaisePropertyChanged("MailUnrelistedArticleForSevenDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Newsletter {
            get {
                return this.NewsletterField;
            }
            set {
                if ((this.NewsletterField.Equals(value) != true)) {
                    this.NewsletterField = value;
                    this.RaisePropertyChanged("Newsletter");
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
