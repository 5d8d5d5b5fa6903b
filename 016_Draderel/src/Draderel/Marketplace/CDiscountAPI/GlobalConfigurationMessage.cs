#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GlobalConfigurationMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class GlobalConfigurationMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.Carrier[] CarrierListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.Carrier[] CarrierList {
            get {
                return this.CarrierListField;
            }
            set {
                if ((object.ReferenceEquals(this.CarrierListField, value) != true)) {
                    this.CarrierListField = value;
                    this.RaisePropertyChanged("CarrierList");
                }
            }
        }
    }
}
#pragma warning restore 1591
