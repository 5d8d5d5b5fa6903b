#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceOrderListMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class ServiceOrderListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ServiceOrder[] ServiceOrderListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ServiceOrder[] ServiceOrderList {
            get {
                return this.ServiceOrderListField;
            }
            set {
                if ((object.ReferenceEquals(this.ServiceOrderListField, value) != true)) {
                    this.ServiceOrderListField = value;
                    this.RaisePropertyChanged("ServiceOrderList");
                }
            }
        }
    }
}
#pragma warning restore 1591
