#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferIntegrationReportMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class OfferIntegrationReportMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberOfErrorsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.OfferReportLog[] OfferLogListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PackageIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PackageIntegrationStatusField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfErrors {
            get {
                return this.NumberOfErrorsField;
            }
            set {
                if ((this.NumberOfErrorsField.Equals(value) != true)) {
                    this.NumberOfErrorsField = value;
                    this.RaisePropertyChanged("NumberOfErrors");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.OfferReportLog[] OfferLogList {
            get {
                return this.OfferLogListField;
            }
            set {
                if ((object.ReferenceEquals(this.OfferLogListField, value) != true)) {
                    this.OfferLogListField = value;
                    this.RaisePropertyChanged("OfferLogList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PackageId {
            get {
                return this.PackageIdField;
            }
            set {
                if ((this.PackageIdField.Equals(value) != true)) {
                    this.PackageIdField = value;
                    this.RaisePropertyChanged("PackageId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PackageIntegrationStatus {
            get {
                return this.PackageIntegrationStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.PackageIntegrationStatusField, value) != true)) {
                    this.PackageIntegrationStatusField = value;
                    this.RaisePropertyChanged("PackageIntegrationStatus");
                }
            }
        }
    }
}
#pragma warning restore 1591
