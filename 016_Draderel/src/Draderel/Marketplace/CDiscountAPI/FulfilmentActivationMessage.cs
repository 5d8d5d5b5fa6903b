#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FulfilmentActivationMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class FulfilmentActivationMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DepositIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DepositId {
            get {
                return this.DepositIdField;
            }
            set {
                if ((this.DepositIdField.Equals(value) != true)) {
                    this.DepositIdField = value;
                    this.RaisePropertyChanged("DepositId");
                }
            }
        }
    }
}
#pragma warning restore 1591
