using System.Runtime.Serialization;
namespace Marketplace.RicardoArticle
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddOns", Namespace="http://ricardo.contracts")]
    [System.SerializableAttribute()]
    public partial class AddOns : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAppraisedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDamagedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsHandicappedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsKit125Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsLoanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsMaintenanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsRaceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsRoadWorthyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsRoofrackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSearchIdAddOnsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSepBarField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTowhookField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTunedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTwoSetsTireField;
        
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
        public bool IsAppraised {
            get {
                return this.IsAppraisedField;
            }
            set {
                if ((this.IsAppraisedField.Equals(value) != true)) {
                    this.IsAppraisedField = value;
                    this.RaisePropertyChanged("IsAppraised");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDamaged {
            get {
                return this.IsDamagedField;
            }
            set {
                if ((this.IsDamagedField.Equals(value) != true)) {
                    this.IsDamagedField = value;
                    this.RaisePropertyChanged("IsDamaged");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExport {
            get {
                return this.IsExportField;
            }
            set {
                if ((this.IsExportField.Equals(value) != true)) {
                    this.IsExportField = value;
                    this.RaisePropertyChanged("IsExport");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHandicapped {
            get {
                return this.IsHandicappedField;
            }
            set {
                if ((this.IsHandicappedField.Equals(value) != true)) {
                    this.IsHandicappedField = value;
                    this.RaisePropertyChanged("IsHandicapped");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsKit125 {
            get {
                return this.IsKit125Field;
            }
            set {
                if ((this.IsKit125Field.Equals(value) != true)) {
                    this.IsKit125Field = value;
                    this.RaisePropertyChanged("IsKit125");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsLoan {
            get {
                return this.IsLoanField;
            }
            set {
                if ((this.IsLoanField.Equals(value) != true)) {
                    this.IsLoanField = value;
                    this.RaisePropertyChanged("IsLoan");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMaintenance {
            get {
                return this.IsMaintenanceField;
            }
            set {
                if ((this.IsMaintenanceField.Equals(value) != true)) {
                    this.IsMaintenanceField = value;
                    this.RaisePropertyChanged("IsMaintenance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRace {
            get {
                return this.IsRaceField;
            }
            set {
                if ((this.IsRaceField.Equals(value) != true)) {
                    this.IsRaceField = value;
                    this.RaisePropertyChanged("IsRace");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRoadWorthy {
            get {
                return this.IsRoadWorthyField;
            }
            set {
                if ((this.IsRoadWorthyField.Equals(value) != true)) {
                    this.IsRoadWorthyField = value;
                    this.RaisePropertyChanged("IsRoadWorthy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRoofrack {
            get {
                return this.IsRoofrackField;
            }
            set {
                if ((this.IsRoofrackField.Equals(value) != true)) {
                    this.IsRoofrackField = value;
                    this.RaisePropertyChanged("IsRoofrack");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSearchIdAddOns {
            get {
                return this.IsSearchIdAddOnsField;
            }
            set {
                if ((this.IsSearchIdAddOnsField.Equals(value) != true)) {
                    this.IsSearchIdAddOnsField = value;
                    this.RaisePropertyChanged("IsSearchIdAddOns");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSepBar {
            get {
                return this.IsSepBarField;
            }
            set {
                if ((this.IsSepBarField.Equals(value) != true)) {
                    this.IsSepBarField = value;
                    this.RaisePropertyChanged("IsSepBar");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTowhook {
            get {
                return this.IsTowhookField;
            }
            set {
                if ((this.IsTowhookField.Equals(value) != true)) {
                    this.IsTowhookField = value;
                    this.RaisePropertyChanged("IsTowhook");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTuned {
            get {
                return this.IsTunedField;
            }
            set {
                if ((this.IsTunedField.Equals(value) != true)) {
                    this.IsTunedField = value;
                    this.RaisePropertyChanged("IsTuned");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTwoSetsTire {
            get {
                return this.IsTwoSetsTireField;
            }
            set {
                if ((this.IsTwoSetsTireField.Equals(value) != true)) {
                    this.IsTwoSetsTireField = value;
                    this.RaisePropertyChanged("IsTwoSetsTire");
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
