#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageParcelResultMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class ManageParcelResultMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ParcelActionResult[] ParcelActionResultListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ParcelActionResult[] ParcelActionResultList {
            get {
                return this.ParcelActionResultListField;
            }
            set {
                if ((object.ReferenceEquals(this.ParcelActionResultListField, value) != true)) {
                    this.ParcelActionResultListField = value;
                    this.RaisePropertyChanged("ParcelActionResultList");
                }
            }
        }
    }
}
#pragma warning restore 1591
