namespace Marketplace.RicardoArticle {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleDeliveryResult", Namespace="http://ricardo.contracts")]
    public class ArticleDeliveryResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal deliveryCostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int deliveryIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> deliveryPackageSizeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isCumulativeShippingField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isDeliveryFreeField;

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
        public decimal DeliveryCost {
            get {
                return this.deliveryCostField;
            }
            set {
                if ((this.deliveryCostField.Equals(value) != true)) {
                    this.deliveryCostField = value;
                    this.RaisePropertyChanged("DeliveryCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeliveryId {
            get {
                return this.deliveryIdField;
            }
            set {
                if ((this.deliveryIdField.Equals(value) != true)) {
                    this.deliveryIdField = value;
                    this.RaisePropertyChanged("DeliveryId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DeliveryPackageSizeId {
            get {
                return this.deliveryPackageSizeIdField;
            }
            set {
                if ((this.deliveryPackageSizeIdField.Equals(value) != true)) {
                    this.deliveryPackageSizeIdField = value;
                    this.RaisePropertyChanged("DeliveryPackageSizeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCumulativeShipping {
            get {
                return this.isCumulativeShippingField;
            }
            set {
                if ((this.isCumulativeShippingField.Equals(value) != true)) {
                    this.isCumulativeShippingField = value;
                    this.RaisePropertyChanged("IsCumulativeShipping");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeliveryFree {
            get {
                return this.isDeliveryFreeField;
            }
            set {
                if ((this.isDeliveryFreeField.Equals(value) != true)) {
                    this.isDeliveryFreeField = value;
                    this.RaisePropertyChanged("IsDeliveryFree");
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
