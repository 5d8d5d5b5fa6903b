#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FulfilmentActivationReportMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class FulfilmentActivationReportMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        private Marketplace.CDiscountAPI.FulfilmentActivationReport[] FulfilmentActivationReportListField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Marketplace.CDiscountAPI.FulfilmentActivationReport[] FulfilmentActivationReportList {
            get {
                return this.FulfilmentActivationReportListField;
            }
            set {
                if ((object.ReferenceEquals(this.FulfilmentActivationReportListField, value) != true)) {
                    this.FulfilmentActivationReportListField = value;
                    this.RaisePropertyChanged("FulfilmentActivationReportList");
                }
            }
        }
    }
}
#pragma warning restore 1591
