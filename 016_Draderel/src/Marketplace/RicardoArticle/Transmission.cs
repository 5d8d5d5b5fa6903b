using System.Runtime.Serialization;
namespace Marketplace.RicardoArticle
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Transmission", Namespace="http://ricardo.contracts")]
    [System.SerializableAttribute()]
    public partial class Transmission : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DriveShaftField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DrivingWheelsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAutomaticField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberOfGearsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StarterTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TransmissionTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DriveShaft {
            get {
                return this.DriveShaftField;
            }
            set {
                if ((object.ReferenceEquals(this.DriveShaftField, value) != true)) {
                    this.DriveShaftField = value;
                    this.RaisePropertyChanged("DriveShaft");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DrivingWheels {
            get {
                return this.DrivingWheelsField;
            }
            set {
                if ((object.ReferenceEquals(this.DrivingWheelsField, value) != true)) {
                    this.DrivingWheelsField = value;
                    this.RaisePropertyChanged("DrivingWheels");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAutomatic {
            get {
                return this.IsAutomaticField;
            }
            set {
                if ((this.IsAutomaticField.Equals(value) != true)) {
                    this.IsAutomaticField = value;
                    this.RaisePropertyChanged("IsAutomatic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfGears {
            get {
                return this.NumberOfGearsField;
            }
            set {
                if ((this.NumberOfGearsField.Equals(value) != true)) {
                    this.NumberOfGearsField = value;
                    this.RaisePropertyChanged("NumberOfGears");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StarterType {
            get {
                return this.StarterTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.StarterTypeField, value) != true)) {
                    this.StarterTypeField = value;
                    this.RaisePropertyChanged("StarterType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransmissionType {
            get {
                return this.TransmissionTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.TransmissionTypeField, value) != true)) {
                    this.TransmissionTypeField = value;
                    this.RaisePropertyChanged("TransmissionType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
