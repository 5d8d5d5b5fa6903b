namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateOrderLineResult", Namespace="http://www.cdiscount.com")]
    public class ValidateOrderLineResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Error[] ErrorsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerProductIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UpdatedField;
        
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
        public Error[] Errors {
            get {
                return this.ErrorsField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorsField, value) != true)) {
                    this.ErrorsField = value;
                    this.RaisePropertyChanged("Errors");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerProductId {
            get {
                return this.SellerProductIdField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerProductIdField, value) != true)) {
                    this.SellerProductIdField = value;
                    this.RaisePropertyChanged("SellerProductId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Updated {
            get {
                return this.UpdatedField;
            }
            set {
                if ((this.UpdatedField.Equals(value) != true)) {
                    this.UpdatedField = value;
                    this.RaisePropertyChanged("Updated");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Carrier", Namespace="http://www.cdiscount.com")]
    public class Carrier : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CarrierIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultURLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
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
        public int CarrierId {
            get {
                return this.CarrierIdField;
            }
            set {
                if ((this.CarrierIdField.Equals(value) != true)) {
                    this.CarrierIdField = value;
                    this.RaisePropertyChanged("CarrierId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultURL {
            get {
                return this.DefaultURLField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultURLField, value) != true)) {
                    this.DefaultURLField = value;
                    this.RaisePropertyChanged("DefaultURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RelayIntegrationLog", Namespace="http://www.cdiscount.com")]
    public class RelayIntegrationLog : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ErrorsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LogDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RelayReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ValidatedField;
        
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
        public string[] Errors {
            get {
                return this.ErrorsField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorsField, value) != true)) {
                    this.ErrorsField = value;
                    this.RaisePropertyChanged("Errors");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LogDate {
            get {
                return this.LogDateField;
            }
            set {
                if ((this.LogDateField.Equals(value) != true)) {
                    this.LogDateField = value;
                    this.RaisePropertyChanged("LogDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelayReference {
            get {
                return this.RelayReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.RelayReferenceField, value) != true)) {
                    this.RelayReferenceField = value;
                    this.RaisePropertyChanged("RelayReference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Validated {
            get {
                return this.ValidatedField;
            }
            set {
                if ((this.ValidatedField.Equals(value) != true)) {
                    this.ValidatedField = value;
                    this.RaisePropertyChanged("Validated");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParcelShop", Namespace="http://www.cdiscount.com")]
    public class ParcelShop : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressComplementField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ClosingDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ExceptionalClosingDate1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ExceptionalClosingDate2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ExceptionalClosingDate3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ExceptionalClosingDate4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ExceptionalClosingDate5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FridayAfternoonClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FridayAfternoonOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FridayMorningClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FridayMorningOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsStoreShipmentActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTakeAwayDeliveryActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LatitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocalityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LongitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MondayAfternoonClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MondayAfternoonOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MondayMorningClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MondayMorningOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> OpeningDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SaturdayAfternoonClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SaturdayAfternoonOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SaturdayMorningClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SaturdayMorningOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StreetAndStreetNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SundayAfternoonClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SundayAfternoonOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SundayMorningClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SundayMorningOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> TemporaryClosingEndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> TemporaryClosingStartDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ThursdayAfternoonClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ThursdayAfternoonOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ThursdayMorningClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ThursdayMorningOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TuesdayAfternoonClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TuesdayAfternoonOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TuesdayMorningClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TuesdayMorningOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WednesdayAfternoonClosingHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WednesdayAfternoonOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WednesdayMorningClosingHourField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WednesdayMorningOpeningHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZipCodeField;
        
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
        public string AddressComplement {
            get {
                return this.AddressComplementField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressComplementField, value) != true)) {
                    this.AddressComplementField = value;
                    this.RaisePropertyChanged("AddressComplement");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string City {
            get {
                return this.CityField;
            }
            set {
                if ((object.ReferenceEquals(this.CityField, value) != true)) {
                    this.CityField = value;
                    this.RaisePropertyChanged("City");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ClosingDate {
            get {
                return this.ClosingDateField;
            }
            set {
                if ((this.ClosingDateField.Equals(value) != true)) {
                    this.ClosingDateField = value;
                    this.RaisePropertyChanged("ClosingDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ExceptionalClosingDate1 {
            get {
                return this.ExceptionalClosingDate1Field;
            }
            set {
                if ((this.ExceptionalClosingDate1Field.Equals(value) != true)) {
                    this.ExceptionalClosingDate1Field = value;
                    this.RaisePropertyChanged("ExceptionalClosingDate1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ExceptionalClosingDate2 {
            get {
                return this.ExceptionalClosingDate2Field;
            }
            set {
                if ((this.ExceptionalClosingDate2Field.Equals(value) != true)) {
                    this.ExceptionalClosingDate2Field = value;
                    this.RaisePropertyChanged("ExceptionalClosingDate2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ExceptionalClosingDate3 {
            get {
                return this.ExceptionalClosingDate3Field;
            }
            set {
                if ((this.ExceptionalClosingDate3Field.Equals(value) != true)) {
                    this.ExceptionalClosingDate3Field = value;
                    this.RaisePropertyChanged("ExceptionalClosingDate3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ExceptionalClosingDate4 {
            get {
                return this.ExceptionalClosingDate4Field;
            }
            set {
                if ((this.ExceptionalClosingDate4Field.Equals(value) != true)) {
                    this.ExceptionalClosingDate4Field = value;
                    this.RaisePropertyChanged("ExceptionalClosingDate4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ExceptionalClosingDate5 {
            get {
                return this.ExceptionalClosingDate5Field;
            }
            set {
                if ((this.ExceptionalClosingDate5Field.Equals(value) != true)) {
                    this.ExceptionalClosingDate5Field = value;
                    this.RaisePropertyChanged("ExceptionalClosingDate5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FridayAfternoonClosingHour {
            get {
                return this.FridayAfternoonClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.FridayAfternoonClosingHourField, value) != true)) {
                    this.FridayAfternoonClosingHourField = value;
                    this.RaisePropertyChanged("FridayAfternoonClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FridayAfternoonOpeningHour {
            get {
                return this.FridayAfternoonOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.FridayAfternoonOpeningHourField, value) != true)) {
                    this.FridayAfternoonOpeningHourField = value;
                    this.RaisePropertyChanged("FridayAfternoonOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FridayMorningClosingHour {
            get {
                return this.FridayMorningClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.FridayMorningClosingHourField, value) != true)) {
                    this.FridayMorningClosingHourField = value;
                    this.RaisePropertyChanged("FridayMorningClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FridayMorningOpeningHour {
            get {
                return this.FridayMorningOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.FridayMorningOpeningHourField, value) != true)) {
                    this.FridayMorningOpeningHourField = value;
                    this.RaisePropertyChanged("FridayMorningOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsStoreShipmentActive {
            get {
                return this.IsStoreShipmentActiveField;
            }
            set {
                if ((this.IsStoreShipmentActiveField.Equals(value) != true)) {
                    this.IsStoreShipmentActiveField = value;
                    this.RaisePropertyChanged("IsStoreShipmentActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTakeAwayDeliveryActive {
            get {
                return this.IsTakeAwayDeliveryActiveField;
            }
            set {
                if ((this.IsTakeAwayDeliveryActiveField.Equals(value) != true)) {
                    this.IsTakeAwayDeliveryActiveField = value;
                    this.RaisePropertyChanged("IsTakeAwayDeliveryActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Latitude {
            get {
                return this.LatitudeField;
            }
            set {
                if ((this.LatitudeField.Equals(value) != true)) {
                    this.LatitudeField = value;
                    this.RaisePropertyChanged("Latitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Locality {
            get {
                return this.LocalityField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalityField, value) != true)) {
                    this.LocalityField = value;
                    this.RaisePropertyChanged("Locality");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Longitude {
            get {
                return this.LongitudeField;
            }
            set {
                if ((this.LongitudeField.Equals(value) != true)) {
                    this.LongitudeField = value;
                    this.RaisePropertyChanged("Longitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MondayAfternoonClosingHour {
            get {
                return this.MondayAfternoonClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.MondayAfternoonClosingHourField, value) != true)) {
                    this.MondayAfternoonClosingHourField = value;
                    this.RaisePropertyChanged("MondayAfternoonClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MondayAfternoonOpeningHour {
            get {
                return this.MondayAfternoonOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.MondayAfternoonOpeningHourField, value) != true)) {
                    this.MondayAfternoonOpeningHourField = value;
                    this.RaisePropertyChanged("MondayAfternoonOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MondayMorningClosingHour {
            get {
                return this.MondayMorningClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.MondayMorningClosingHourField, value) != true)) {
                    this.MondayMorningClosingHourField = value;
                    this.RaisePropertyChanged("MondayMorningClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MondayMorningOpeningHour {
            get {
                return this.MondayMorningOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.MondayMorningOpeningHourField, value) != true)) {
                    this.MondayMorningOpeningHourField = value;
                    this.RaisePropertyChanged("MondayMorningOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> OpeningDate {
            get {
                return this.OpeningDateField;
            }
            set {
                if ((this.OpeningDateField.Equals(value) != true)) {
                    this.OpeningDateField = value;
                    this.RaisePropertyChanged("OpeningDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhoneNumber {
            get {
                return this.PhoneNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneNumberField, value) != true)) {
                    this.PhoneNumberField = value;
                    this.RaisePropertyChanged("PhoneNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference {
            get {
                return this.ReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferenceField, value) != true)) {
                    this.ReferenceField = value;
                    this.RaisePropertyChanged("Reference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SaturdayAfternoonClosingHour {
            get {
                return this.SaturdayAfternoonClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.SaturdayAfternoonClosingHourField, value) != true)) {
                    this.SaturdayAfternoonClosingHourField = value;
                    this.RaisePropertyChanged("SaturdayAfternoonClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SaturdayAfternoonOpeningHour {
            get {
                return this.SaturdayAfternoonOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.SaturdayAfternoonOpeningHourField, value) != true)) {
                    this.SaturdayAfternoonOpeningHourField = value;
                    this.RaisePropertyChanged("SaturdayAfternoonOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SaturdayMorningClosingHour {
            get {
                return this.SaturdayMorningClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.SaturdayMorningClosingHourField, value) != true)) {
                    this.SaturdayMorningClosingHourField = value;
                    this.RaisePropertyChanged("SaturdayMorningClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SaturdayMorningOpeningHour {
            get {
                return this.SaturdayMorningOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.SaturdayMorningOpeningHourField, value) != true)) {
                    this.SaturdayMorningOpeningHourField = value;
                    this.RaisePropertyChanged("SaturdayMorningOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StreetAndStreetNumber {
            get {
                return this.StreetAndStreetNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.StreetAndStreetNumberField, value) != true)) {
                    this.StreetAndStreetNumberField = value;
                    this.RaisePropertyChanged("StreetAndStreetNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SundayAfternoonClosingHour {
            get {
                return this.SundayAfternoonClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.SundayAfternoonClosingHourField, value) != true)) {
                    this.SundayAfternoonClosingHourField = value;
                    this.RaisePropertyChanged("SundayAfternoonClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SundayAfternoonOpeningHour {
            get {
                return this.SundayAfternoonOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.SundayAfternoonOpeningHourField, value) != true)) {
                    this.SundayAfternoonOpeningHourField = value;
                    this.RaisePropertyChanged("SundayAfternoonOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SundayMorningClosingHour {
            get {
                return this.SundayMorningClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.SundayMorningClosingHourField, value) != true)) {
                    this.SundayMorningClosingHourField = value;
                    this.RaisePropertyChanged("SundayMorningClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SundayMorningOpeningHour {
            get {
                return this.SundayMorningOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.SundayMorningOpeningHourField, value) != true)) {
                    this.SundayMorningOpeningHourField = value;
                    this.RaisePropertyChanged("SundayMorningOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> TemporaryClosingEndDate {
            get {
                return this.TemporaryClosingEndDateField;
            }
            set {
                if ((this.TemporaryClosingEndDateField.Equals(value) != true)) {
                    this.TemporaryClosingEndDateField = value;
                    this.RaisePropertyChanged("TemporaryClosingEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> TemporaryClosingStartDate {
            get {
                return this.TemporaryClosingStartDateField;
            }
            set {
                if ((this.TemporaryClosingStartDateField.Equals(value) != true)) {
                    this.TemporaryClosingStartDateField = value;
                    this.RaisePropertyChanged("TemporaryClosingStartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThursdayAfternoonClosingHour {
            get {
                return this.ThursdayAfternoonClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.ThursdayAfternoonClosingHourField, value) != true)) {
                    this.ThursdayAfternoonClosingHourField = value;
                    this.RaisePropertyChanged("ThursdayAfternoonClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThursdayAfternoonOpeningHour {
            get {
                return this.ThursdayAfternoonOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.ThursdayAfternoonOpeningHourField, value) != true)) {
                    this.ThursdayAfternoonOpeningHourField = value;
                    this.RaisePropertyChanged("ThursdayAfternoonOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThursdayMorningClosingHour {
            get {
                return this.ThursdayMorningClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.ThursdayMorningClosingHourField, value) != true)) {
                    this.ThursdayMorningClosingHourField = value;
                    this.RaisePropertyChanged("ThursdayMorningClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThursdayMorningOpeningHour {
            get {
                return this.ThursdayMorningOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.ThursdayMorningOpeningHourField, value) != true)) {
                    this.ThursdayMorningOpeningHourField = value;
                    this.RaisePropertyChanged("ThursdayMorningOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TuesdayAfternoonClosingHour {
            get {
                return this.TuesdayAfternoonClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.TuesdayAfternoonClosingHourField, value) != true)) {
                    this.TuesdayAfternoonClosingHourField = value;
                    this.RaisePropertyChanged("TuesdayAfternoonClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TuesdayAfternoonOpeningHour {
            get {
                return this.TuesdayAfternoonOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.TuesdayAfternoonOpeningHourField, value) != true)) {
                    this.TuesdayAfternoonOpeningHourField = value;
                    this.RaisePropertyChanged("TuesdayAfternoonOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TuesdayMorningClosingHour {
            get {
                return this.TuesdayMorningClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.TuesdayMorningClosingHourField, value) != true)) {
                    this.TuesdayMorningClosingHourField = value;
                    this.RaisePropertyChanged("TuesdayMorningClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TuesdayMorningOpeningHour {
            get {
                return this.TuesdayMorningOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.TuesdayMorningOpeningHourField, value) != true)) {
                    this.TuesdayMorningOpeningHourField = value;
                    this.RaisePropertyChanged("TuesdayMorningOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WednesdayAfternoonClosingHour {
            get {
                return this.WednesdayAfternoonClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.WednesdayAfternoonClosingHourField, value) != true)) {
                    this.WednesdayAfternoonClosingHourField = value;
                    this.RaisePropertyChanged("WednesdayAfternoonClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WednesdayAfternoonOpeningHour {
            get {
                return this.WednesdayAfternoonOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.WednesdayAfternoonOpeningHourField, value) != true)) {
                    this.WednesdayAfternoonOpeningHourField = value;
                    this.RaisePropertyChanged("WednesdayAfternoonOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WednesdayMorningClosingHour {
            get {
                return this.WednesdayMorningClosingHourField;
            }
            set {
                if ((object.ReferenceEquals(this.WednesdayMorningClosingHourField, value) != true)) {
                    this.WednesdayMorningClosingHourField = value;
                    this.RaisePropertyChanged("WednesdayMorningClosingHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WednesdayMorningOpeningHour {
            get {
                return this.WednesdayMorningOpeningHourField;
            }
            set {
                if ((object.ReferenceEquals(this.WednesdayMorningOpeningHourField, value) != true)) {
                    this.WednesdayMorningOpeningHourField = value;
                    this.RaisePropertyChanged("WednesdayMorningOpeningHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ZipCode {
            get {
                return this.ZipCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ZipCodeField, value) != true)) {
                    this.ZipCodeField = value;
                    this.RaisePropertyChanged("ZipCode");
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
