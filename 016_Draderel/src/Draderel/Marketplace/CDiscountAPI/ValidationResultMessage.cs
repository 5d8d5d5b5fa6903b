#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidationResultMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class ValidationResultMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ValidateOrderResult[] ValidateOrderResultsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ValidateOrderResult[] ValidateOrderResults {
            get {
                return this.ValidateOrderResultsField;
            }
            set {
                if ((object.ReferenceEquals(this.ValidateOrderResultsField, value) != true)) {
                    this.ValidateOrderResultsField = value;
                    this.RaisePropertyChanged("ValidateOrderResults");
                }
            }
        }
    }
}
#pragma warning restore 1591
