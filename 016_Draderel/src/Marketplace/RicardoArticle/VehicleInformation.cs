using System.Runtime.Serialization;
namespace Marketplace.RicardoArticle
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VehicleInformation", Namespace="http://ricardo.contracts")]
    [System.SerializableAttribute()]
    public partial class VehicleInformation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CarIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CertificationNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DrivingLicenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DrivingLicenseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EuroTaxVersionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FamilyModelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KilometersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastTechnicalControlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MakeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MakeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ModelIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal PriceAsNewField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RegistrationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SeatHeightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehiculeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int VehiculeTypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WarrantyMonthsField;
        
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
        public int CarId {
            get {
                return this.CarIdField;
            }
            set {
                if ((this.CarIdField.Equals(value) != true)) {
                    this.CarIdField = value;
                    this.RaisePropertyChanged("CarId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CertificationNumber {
            get {
                return this.CertificationNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.CertificationNumberField, value) != true)) {
                    this.CertificationNumberField = value;
                    this.RaisePropertyChanged("CertificationNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DrivingLicence {
            get {
                return this.DrivingLicenceField;
            }
            set {
                if ((object.ReferenceEquals(this.DrivingLicenceField, value) != true)) {
                    this.DrivingLicenceField = value;
                    this.RaisePropertyChanged("DrivingLicence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DrivingLicense {
            get {
                return this.DrivingLicenseField;
            }
            set {
                if ((object.ReferenceEquals(this.DrivingLicenseField, value) != true)) {
                    this.DrivingLicenseField = value;
                    this.RaisePropertyChanged("DrivingLicense");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EuroTaxVersionId {
            get {
                return this.EuroTaxVersionIdField;
            }
            set {
                if ((this.EuroTaxVersionIdField.Equals(value) != true)) {
                    this.EuroTaxVersionIdField = value;
                    this.RaisePropertyChanged("EuroTaxVersionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FamilyModel {
            get {
                return this.FamilyModelField;
            }
            set {
                if ((object.ReferenceEquals(this.FamilyModelField, value) != true)) {
                    this.FamilyModelField = value;
                    this.RaisePropertyChanged("FamilyModel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Kilometers {
            get {
                return this.KilometersField;
            }
            set {
                if ((object.ReferenceEquals(this.KilometersField, value) != true)) {
                    this.KilometersField = value;
                    this.RaisePropertyChanged("Kilometers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastTechnicalControl {
            get {
                return this.LastTechnicalControlField;
            }
            set {
                if ((object.ReferenceEquals(this.LastTechnicalControlField, value) != true)) {
                    this.LastTechnicalControlField = value;
                    this.RaisePropertyChanged("LastTechnicalControl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Make {
            get {
                return this.MakeField;
            }
            set {
                if ((object.ReferenceEquals(this.MakeField, value) != true)) {
                    this.MakeField = value;
                    this.RaisePropertyChanged("Make");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MakeId {
            get {
                return this.MakeIdField;
            }
            set {
                if ((this.MakeIdField.Equals(value) != true)) {
                    this.MakeIdField = value;
                    this.RaisePropertyChanged("MakeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Model {
            get {
                return this.ModelField;
            }
            set {
                if ((object.ReferenceEquals(this.ModelField, value) != true)) {
                    this.ModelField = value;
                    this.RaisePropertyChanged("Model");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ModelId {
            get {
                return this.ModelIdField;
            }
            set {
                if ((this.ModelIdField.Equals(value) != true)) {
                    this.ModelIdField = value;
                    this.RaisePropertyChanged("ModelId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceAsNew {
            get {
                return this.PriceAsNewField;
            }
            set {
                if ((this.PriceAsNewField.Equals(value) != true)) {
                    this.PriceAsNewField = value;
                    this.RaisePropertyChanged("PriceAsNew");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RegistrationDate {
            get {
                return this.RegistrationDateField;
            }
            set {
                if ((object.ReferenceEquals(this.RegistrationDateField, value) != true)) {
                    this.RegistrationDateField = value;
                    this.RaisePropertyChanged("RegistrationDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SeatHeight {
            get {
                return this.SeatHeightField;
            }
            set {
                if ((object.ReferenceEquals(this.SeatHeightField, value) != true)) {
                    this.SeatHeightField = value;
                    this.RaisePropertyChanged("SeatHeight");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Vat {
            get {
                return this.VatField;
            }
            set {
                if ((object.ReferenceEquals(this.VatField, value) != true)) {
                    this.VatField = value;
                    this.RaisePropertyChanged("Vat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VehiculeType {
            get {
                return this.VehiculeTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.VehiculeTypeField, value) != true)) {
                    this.VehiculeTypeField = value;
                    this.RaisePropertyChanged("VehiculeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VehiculeTypeId {
            get {
                return this.VehiculeTypeIdField;
            }
            set {
                if ((this.VehiculeTypeIdField.Equals(value) != true)) {
                    this.VehiculeTypeIdField = value;
                    this.RaisePropertyChanged("VehiculeTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return this.VersionField;
            }
            set {
                if ((object.ReferenceEquals(this.VersionField, value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WarrantyMonths {
            get {
                return this.WarrantyMonthsField;
            }
            set {
                if ((this.WarrantyMonthsField.Equals(value) != true)) {
                    this.WarrantyMonthsField = value;
                    this.RaisePropertyChanged("WarrantyMonths");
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
