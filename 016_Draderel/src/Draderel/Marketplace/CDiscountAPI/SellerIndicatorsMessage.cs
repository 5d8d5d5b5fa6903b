#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SellerIndicatorsMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class SellerIndicatorsMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.SellerIndicator[] SellerIndicatorsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.SellerIndicator[] SellerIndicators {
            get {
                return this.SellerIndicatorsField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerIndicatorsField, value) != true)) {
                    this.SellerIndicatorsField = value;
                    this.RaisePropertyChanged("SellerIndicators");
                }
            }
        }
    }
}
#pragma warning restore 1591
