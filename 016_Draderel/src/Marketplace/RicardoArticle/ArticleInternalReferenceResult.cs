namespace Marketplace.RicardoArticle {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleInternalReferenceResult", Namespace="http://ricardo.contracts")]
    public class ArticleInternalReferenceResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int internalReferenceTypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string internalReferenceValueField;
        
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
        public int InternalReferenceTypeId {
            get {
                return this.internalReferenceTypeIdField;
            }
            set {
                if ((this.internalReferenceTypeIdField.Equals(value) != true)) {
                    this.internalReferenceTypeIdField = value;
                    this.RaisePropertyChanged("InternalReferenceTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InternalReferenceValue {
            get {
                return this.internalReferenceValueField;
            }
            set {
                if ((object.ReferenceEquals(this.internalReferenceValueField, value) != true)) {
                    this.internalReferenceValueField = value;
                    this.RaisePropertyChanged("InternalReferenceValue");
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
