namespace Marketplace.RicardoArticle {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleDescriptionResult", Namespace="http://ricardo.contracts")]
    public class ArticleDescriptionResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string articleDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string articleSubtitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string articleTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string deliveryDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int languageIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string paymentDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string warrantyDescriptionField;
        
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
        public string ArticleDescription {
            get {
                return this.articleDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.articleDescriptionField, value) != true)) {
                    this.articleDescriptionField = value;
                    this.RaisePropertyChanged("ArticleDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArticleSubtitle {
            get {
                return this.articleSubtitleField;
            }
            set {
                if ((object.ReferenceEquals(this.articleSubtitleField, value) != true)) {
                    this.articleSubtitleField = value;
                    this.RaisePropertyChanged("ArticleSubtitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArticleTitle {
            get {
                return this.articleTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.articleTitleField, value) != true)) {
                    this.articleTitleField = value;
                    this.RaisePropertyChanged("ArticleTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeliveryDescription {
            get {
                return this.deliveryDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.deliveryDescriptionField, value) != true)) {
                    this.deliveryDescriptionField = value;
                    this.RaisePropertyChanged("DeliveryDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LanguageId {
            get {
                return this.languageIdField;
            }
            set {
                if ((this.languageIdField.Equals(value) != true)) {
                    this.languageIdField = value;
                    this.RaisePropertyChanged("LanguageId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentDescription {
            get {
                return this.paymentDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.paymentDescriptionField, value) != true)) {
                    this.paymentDescriptionField = value;
                    this.RaisePropertyChanged("PaymentDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WarrantyDescription {
            get {
                return this.warrantyDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.warrantyDescriptionField, value) != true)) {
                    this.warrantyDescriptionField = value;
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
