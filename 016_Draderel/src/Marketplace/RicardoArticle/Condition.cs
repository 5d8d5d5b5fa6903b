using System.Runtime.Serialization;
namespace Marketplace.RicardoArticle
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Condition", Namespace="http://ricardo.contracts")]
    [System.SerializableAttribute()]
    public partial class Condition : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] DamagedItemsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] UseableItemsField;
        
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
        public string[] DamagedItems {
            get {
                return this.DamagedItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.DamagedItemsField, value) != true)) {
                    this.DamagedItemsField = value;
                    this.RaisePropertyChanged("DamagedItems");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] UseableItems {
            get {
                return this.UseableItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.UseableItemsField, value) != true)) {
                    this.UseableItemsField = value;
                    this.RaisePropertyChanged("UseableItems");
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
