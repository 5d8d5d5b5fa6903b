#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParcelShopListMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class ParcelShopListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ParcelShop[] ParcelShopListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ParcelShop[] ParcelShopList {
            get {
                return this.ParcelShopListField;
            }
            set {
                if ((object.ReferenceEquals(this.ParcelShopListField, value) != true)) {
                    this.ParcelShopListField = value;
                    this.RaisePropertyChanged("ParcelShopList");
                }
            }
        }
    }
}
#pragma warning restore 1591
