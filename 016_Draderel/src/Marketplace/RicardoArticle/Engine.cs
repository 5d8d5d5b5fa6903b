using System.Runtime.Serialization;
namespace Marketplace.RicardoArticle
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Engine", Namespace="http://ricardo.contracts")]
    [System.SerializableAttribute()]
    public partial class Engine : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int Co2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal CubicCapacityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EnergyEfficiencyCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EngineTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal FuelConsumptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> FuelIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FuelTankCapacityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FuelTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberOfCylindersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal PowerHpField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal PowerKwField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TowingCapacityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TrunkCapField;
        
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
        public int Co2 {
            get {
                return this.Co2Field;
            }
            set {
                if ((this.Co2Field.Equals(value) != true)) {
                    this.Co2Field = value;
                    this.RaisePropertyChanged("Co2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CubicCapacity {
            get {
                return this.CubicCapacityField;
            }
            set {
                if ((this.CubicCapacityField.Equals(value) != true)) {
                    this.CubicCapacityField = value;
                    this.RaisePropertyChanged("CubicCapacity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EnergyEfficiencyCategory {
            get {
                return this.EnergyEfficiencyCategoryField;
            }
            set {
                if ((object.ReferenceEquals(this.EnergyEfficiencyCategoryField, value) != true)) {
                    this.EnergyEfficiencyCategoryField = value;
                    this.RaisePropertyChanged("EnergyEfficiencyCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EngineType {
            get {
                return this.EngineTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.EngineTypeField, value) != true)) {
                    this.EngineTypeField = value;
                    this.RaisePropertyChanged("EngineType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal FuelConsumption {
            get {
                return this.FuelConsumptionField;
            }
            set {
                if ((this.FuelConsumptionField.Equals(value) != true)) {
                    this.FuelConsumptionField = value;
                    this.RaisePropertyChanged("FuelConsumption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> FuelId {
            get {
                return this.FuelIdField;
            }
            set {
                if ((this.FuelIdField.Equals(value) != true)) {
                    this.FuelIdField = value;
                    this.RaisePropertyChanged("FuelId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FuelTankCapacity {
            get {
                return this.FuelTankCapacityField;
            }
            set {
                if ((object.ReferenceEquals(this.FuelTankCapacityField, value) != true)) {
                    this.FuelTankCapacityField = value;
                    this.RaisePropertyChanged("FuelTankCapacity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FuelType {
            get {
                return this.FuelTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.FuelTypeField, value) != true)) {
                    this.FuelTypeField = value;
                    this.RaisePropertyChanged("FuelType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfCylinders {
            get {
                return this.NumberOfCylindersField;
            }
            set {
                if ((this.NumberOfCylindersField.Equals(value) != true)) {
                    this.NumberOfCylindersField = value;
                    this.RaisePropertyChanged("NumberOfCylinders");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PowerHp {
            get {
                return this.PowerHpField;
            }
            set {
                if ((this.PowerHpField.Equals(value) != true)) {
                    this.PowerHpField = value;
                    this.RaisePropertyChanged("PowerHp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PowerKw {
            get {
                return this.PowerKwField;
            }
            set {
                if ((this.PowerKwField.Equals(value) != true)) {
                    this.PowerKwField = value;
                    this.RaisePropertyChanged("PowerKw");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TowingCapacity {
            get {
                return this.TowingCapacityField;
            }
            set {
                if ((object.ReferenceEquals(this.TowingCapacityField, value) != true)) {
                    this.TowingCapacityField = value;
                    this.RaisePropertyChanged("TowingCapacity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrunkCap {
            get {
                return this.TrunkCapField;
            }
            set {
                if ((object.ReferenceEquals(this.TrunkCapField, value) != true)) {
                    this.TrunkCapField = value;
                    this.RaisePropertyChanged("TrunkCap");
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
