#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderClaimListMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class OrderClaimListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.OrderClaim[] OrderClaimListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.OrderClaim[] OrderClaimList {
            get {
                return this.OrderClaimListField;
            }
            set {
                if ((object.ReferenceEquals(this.OrderClaimListField, value) != true)) {
                    this.OrderClaimListField = value;
                    this.RaisePropertyChanged("OrderClaimList");
                }
            }
        }
    }
}
#pragma warning restore 1591
