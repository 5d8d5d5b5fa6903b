namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HeaderMessage", Namespace="http://schemas.datacontract.org/2004/07/Cdiscount.Framework.Core.Communica" +
        "tion.Messages")]
    [System.SerializableAttribute()]
    public partial class HeaderMessage : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ContextMessage ContextField;
        
        private LocalizationMessage LocalizationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SecurityContext SecurityField;
        
        private string VersionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ContextMessage Context {
            get {
                return this.ContextField;
            }
            set {
                if ((object.ReferenceEquals(this.ContextField, value) != true)) {
                    this.ContextField = value;
                    this.RaisePropertyChanged("Context");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public LocalizationMessage Localization {
            get {
                return this.LocalizationField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalizationField, value) != true)) {
                    this.LocalizationField = value;
                    this.RaisePropertyChanged("Localization");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SecurityContext Security {
            get {
                return this.SecurityField;
            }
            set {
                if ((object.ReferenceEquals(this.SecurityField, value) != true)) {
                    this.SecurityField = value;
                    this.RaisePropertyChanged("Security");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Message structure for transporting the context.
    /// (chemin : '/Cdiscount.Framework.Core.Communication.Messages/Structure.aspx')
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContextMessage", Namespace="http://schemas.datacontract.org/2004/07/Cdiscount.Framework.Core.Communica" +
        "tion.Messages")]
    [System.SerializableAttribute()]
    public partial class ContextMessage : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CatalogIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConfigurationPolicyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CustomerId1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CustomerPoolIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GeoCoordinate GeoCoordinateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SecuredContextField;
        
        private int SiteIDField;
        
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
        public System.Nullable<int> CatalogID {
            get {
                return this.CatalogIDField;
            }
            set {
                if ((this.CatalogIDField.Equals(value) != true)) {
                    this.CatalogIDField = value;
                    this.RaisePropertyChanged("CatalogID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConfigurationPolicy {
            get {
                return this.ConfigurationPolicyField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigurationPolicyField, value) != true)) {
                    this.ConfigurationPolicyField = value;
                    this.RaisePropertyChanged("ConfigurationPolicy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerID {
            get {
                return this.CustomerIDField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerIDField, value) != true)) {
                    this.CustomerIDField = value;
                    this.RaisePropertyChanged("CustomerID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="CustomerId")]
        public int CustomerId1 {
            get {
                return this.CustomerId1Field;
            }
            set {
                if ((this.CustomerId1Field.Equals(value) != true)) {
                    this.CustomerId1Field = value;
                    this.RaisePropertyChanged("CustomerId1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerNumber {
            get {
                return this.CustomerNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerNumberField, value) != true)) {
                    this.CustomerNumberField = value;
                    this.RaisePropertyChanged("CustomerNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> CustomerPoolID {
            get {
                return this.CustomerPoolIDField;
            }
            set {
                if ((this.CustomerPoolIDField.Equals(value) != true)) {
                    this.CustomerPoolIDField = value;
                    this.RaisePropertyChanged("CustomerPoolID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GeoCoordinate GeoCoordinate {
            get {
                return this.GeoCoordinateField;
            }
            set {
                if ((object.ReferenceEquals(this.GeoCoordinateField, value) != true)) {
                    this.GeoCoordinateField = value;
                    this.RaisePropertyChanged("GeoCoordinate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SecuredContext {
            get {
                return this.SecuredContextField;
            }
            set {
                if ((this.SecuredContextField.Equals(value) != true)) {
                    this.SecuredContextField = value;
                    this.RaisePropertyChanged("SecuredContext");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int SiteID {
            get {
                return this.SiteIDField;
            }
            set {
                if ((this.SiteIDField.Equals(value) != true)) {
                    this.SiteIDField = value;
                    this.RaisePropertyChanged("SiteID");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LocalizationMessage", Namespace="http://schemas.datacontract.org/2004/07/Cdiscount.Framework.Core.Communica" +
        "tion.Messages")]
    [System.SerializableAttribute()]
    public partial class LocalizationMessage : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Country CountryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CultureNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Currency CurrencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DecimalPositionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Language LanguageField;
        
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
        public Country Country {
            get {
                return this.CountryField;
            }
            set {
                if ((this.CountryField.Equals(value) != true)) {
                    this.CountryField = value;
                    this.RaisePropertyChanged("Country");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CultureName {
            get {
                return this.CultureNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CultureNameField, value) != true)) {
                    this.CultureNameField = value;
                    this.RaisePropertyChanged("CultureName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Currency Currency {
            get {
                return this.CurrencyField;
            }
            set {
                if ((this.CurrencyField.Equals(value) != true)) {
                    this.CurrencyField = value;
                    this.RaisePropertyChanged("Currency");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DecimalPosition {
            get {
                return this.DecimalPositionField;
            }
            set {
                if ((this.DecimalPositionField.Equals(value) != true)) {
                    this.DecimalPositionField = value;
                    this.RaisePropertyChanged("DecimalPosition");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Language Language {
            get {
                return this.LanguageField;
            }
            set {
                if ((this.LanguageField.Equals(value) != true)) {
                    this.LanguageField = value;
                    this.RaisePropertyChanged("Language");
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
