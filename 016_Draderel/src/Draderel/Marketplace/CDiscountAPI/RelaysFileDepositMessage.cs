#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RelaysFileDepositMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class RelaysFileDepositMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RelaysFileIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RelaysFileId {
            get {
                return this.RelaysFileIdField;
            }
            set {
                if ((this.RelaysFileIdField.Equals(value) != true)) {
                    this.RelaysFileIdField = value;
                    this.RaisePropertyChanged("RelaysFileId");
                }
            }
        }
    }
}
#pragma warning restore 1591
