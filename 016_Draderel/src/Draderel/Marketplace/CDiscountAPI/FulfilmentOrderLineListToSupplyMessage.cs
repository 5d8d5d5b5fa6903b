#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FulfilmentOrderLineListToSupplyMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class FulfilmentOrderLineListToSupplyMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.FulfilmentOrderLine[] OrderLineListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.FulfilmentOrderLine[] OrderLineList {
            get {
                return this.OrderLineListField;
            }
            set {
                if ((object.ReferenceEquals(this.OrderLineListField, value) != true)) {
                    this.OrderLineListField = value;
                    this.RaisePropertyChanged("OrderLineList");
                }
            }
        }
    }
}
#pragma warning restore 1591
