#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderListMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class OrderListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.Order[] OrderListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.Order[] OrderList {
            get {
                return this.OrderListField;
            }
            set {
                if ((object.ReferenceEquals(this.OrderListField, value) != true)) {
                    this.OrderListField = value;
                    this.RaisePropertyChanged("OrderList");
                }
            }
        }
    }
}
#pragma warning restore 1591
