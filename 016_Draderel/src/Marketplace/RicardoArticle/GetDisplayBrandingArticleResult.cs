namespace Marketplace.RicardoArticle {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDisplayBrandingArticleResult", Namespace="http://ricardo.contracts")]
    public class GetDisplayBrandingArticleResult : GetDisplayArticleResult {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ClassifiedInformationResult classifiedInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ContactFormMessageResult[] contactFormMessagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrandingDetails detailsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isClassfiedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Universe universeIdField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClassifiedInformationResult ClassifiedInformation {
            get {
                return this.classifiedInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.classifiedInformationField, value) != true)) {
                    this.classifiedInformationField = value;
                    this.RaisePropertyChanged("ClassifiedInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ContactFormMessageResult[] ContactFormMessages {
            get {
                return this.contactFormMessagesField;
            }
            set {
                if ((object.ReferenceEquals(this.contactFormMessagesField, value) != true)) {
                    this.contactFormMessagesField = value;
                    this.RaisePropertyChanged("ContactFormMessages");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrandingDetails Details {
            get {
                return this.detailsField;
            }
            set {
                if ((object.ReferenceEquals(this.detailsField, value) != true)) {
                    this.detailsField = value;
                    this.RaisePropertyChanged("Details");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsClassfied {
            get {
                return this.isClassfiedField;
            }
            set {
                if ((this.isClassfiedField.Equals(value) != true)) {
                    this.isClassfiedField = value;
                    this.RaisePropertyChanged("IsClassfied");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Universe UniverseId {
            get {
                return this.universeIdField;
            }
            set {
                if ((this.universeIdField.Equals(value) != true)) {
                    this.universeIdField = value;
                    this.RaisePropertyChanged("UniverseId");
                }
            }
        }
    }
}
