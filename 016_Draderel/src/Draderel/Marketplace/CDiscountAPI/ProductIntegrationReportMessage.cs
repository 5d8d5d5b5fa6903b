#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductIntegrationReportMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class ProductIntegrationReportMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberOfErrorsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PackageIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PackageIntegrationStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ProductReportLog[] ProductLogListField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ProductReportLog[] ProductLogList {
            get {
                return this.ProductLogListField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductLogListField, value) != true)) {
                    this.ProductLogListField = value;
                    this.RaisePropertyChanged("ProductLogList");
                }
            }
        }
    }
}
#pragma warning restore 1591
