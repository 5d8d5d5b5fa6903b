namespace Marketplace.RicardoArticle {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BidHistoryResult", Namespace="http://ricardo.contracts")]
    public class BidHistoryResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime bidDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int bidIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool bidIsWinnnigField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal bidPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int bidQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int bidderIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string bidderNickField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime BidDate {
            get {
                return this.bidDateField;
            }
            set {
                if ((this.bidDateField.Equals(value) != true)) {
                    this.bidDateField = value;
                    this.RaisePropertyChanged("BidDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BidId {
            get {
                return this.bidIdField;
            }
            set {
                if ((this.bidIdField.Equals(value) != true)) {
                    this.bidIdField = value;
                    this.RaisePropertyChanged("BidId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BidIsWinnnig {
            get {
                return this.bidIsWinnnigField;
            }
            set {
                if ((this.bidIsWinnnigField.Equals(value) != true)) {
                    this.bidIsWinnnigField = value;
                    this.RaisePropertyChanged("BidIsWinnnig");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal BidPrice {
            get {
                return this.bidPriceField;
            }
            set {
                if ((this.bidPriceField.Equals(value) != true)) {
                    this.bidPriceField = value;
                    this.RaisePropertyChanged("BidPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BidQuantity {
            get {
                return this.bidQuantityField;
            }
            set {
                if ((this.bidQuantityField.Equals(value) != true)) {
                    this.bidQuantityField = value;
                    this.RaisePropertyChanged("BidQuantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BidderId {
            get {
                return this.bidderIdField;
            }
            set {
                if ((this.bidderIdField.Equals(value) != true)) {
                    this.bidderIdField = value;
                    this.RaisePropertyChanged("BidderId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BidderNick {
            get {
                return this.bidderNickField;
            }
            set {
                if ((object.ReferenceEquals(this.bidderNickField, value) != true)) {
                    this.bidderNickField = value;
                    this.RaisePropertyChanged("BidderNick");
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
