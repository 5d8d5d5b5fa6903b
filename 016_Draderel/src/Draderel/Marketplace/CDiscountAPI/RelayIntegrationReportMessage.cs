#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RelayIntegrationReportMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class RelayIntegrationReportMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberOfErrorsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RelaysFileIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RelaysFileIntegrationStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.RelayIntegrationLog[] RelaysLogListField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelaysFileIntegrationStatus {
            get {
                return this.RelaysFileIntegrationStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.RelaysFileIntegrationStatusField, value) != true)) {
                    this.RelaysFileIntegrationStatusField = value;
                    this.RaisePropertyChanged("RelaysFileIntegrationStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.RelayIntegrationLog[] RelaysLogList {
            get {
                return this.RelaysLogListField;
            }
            set {
                if ((object.ReferenceEquals(this.RelaysLogListField, value) != true)) {
                    this.RelaysLogListField = value;
                    this.RaisePropertyChanged("RelaysLogList");
                }
            }
        }
    }
}
#pragma warning restore 1591
