namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    // Generated members the CDiscount product, offer and order files (CDiscount/*) send and read, in the style of the files beside.
    
    public partial class ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool OperationSuccessField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.Error[] ErrorListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool OperationSuccess {
            get {
                return this.OperationSuccessField;
            }
            set {
                if ((this.OperationSuccessField.Equals(value) != true)) {
                    this.OperationSuccessField = value;
                    this.RaisePropertyChanged("OperationSuccess");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.Error[] ErrorList {
            get {
                return this.ErrorListField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorListField, value) != true)) {
                    this.ErrorListField = value;
                    this.RaisePropertyChanged("ErrorList");
                }
            }
        }
    }
    
    public partial class Error {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ErrorTypeEnum ErrorTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ErrorTypeEnum ErrorType {
            get {
                return this.ErrorTypeField;
            }
            set {
                if ((this.ErrorTypeField.Equals(value) != true)) {
                    this.ErrorTypeField = value;
                    this.RaisePropertyChanged("ErrorType");
                }
            }
        }
    }
    
    public partial class OfferReportLog {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SkuField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfferIntegrationStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.OfferReportPropertyLog[] PropertyListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Sku {
            get {
                return this.SkuField;
            }
            set {
                if ((object.ReferenceEquals(this.SkuField, value) != true)) {
                    this.SkuField = value;
                    this.RaisePropertyChanged("Sku");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfferIntegrationStatus {
            get {
                return this.OfferIntegrationStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.OfferIntegrationStatusField, value) != true)) {
                    this.OfferIntegrationStatusField = value;
                    this.RaisePropertyChanged("OfferIntegrationStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.OfferReportPropertyLog[] PropertyList {
            get {
                return this.PropertyListField;
            }
            set {
                if ((object.ReferenceEquals(this.PropertyListField, value) != true)) {
                    this.PropertyListField = value;
                    this.RaisePropertyChanged("PropertyList");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferReportPropertyLog", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public partial class OfferReportPropertyLog : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PropertyCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PropertyErrorField;
        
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
        public string PropertyCode {
            get {
                return this.PropertyCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PropertyCodeField, value) != true)) {
                    this.PropertyCodeField = value;
                    this.RaisePropertyChanged("PropertyCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PropertyError {
            get {
                return this.PropertyErrorField;
            }
            set {
                if ((object.ReferenceEquals(this.PropertyErrorField, value) != true)) {
                    this.PropertyErrorField = value;
                    this.RaisePropertyChanged("PropertyError");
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
    
    public partial class ProductModel {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.VariationDescription[] VariationValueListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ModelDefinition DefinitionField;
        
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
        public Marketplace.CDiscountAPI.VariationDescription[] VariationValueList {
            get {
                return this.VariationValueListField;
            }
            set {
                if ((object.ReferenceEquals(this.VariationValueListField, value) != true)) {
                    this.VariationValueListField = value;
                    this.RaisePropertyChanged("VariationValueList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ModelDefinition Definition {
            get {
                return this.DefinitionField;
            }
            set {
                if ((object.ReferenceEquals(this.DefinitionField, value) != true)) {
                    this.DefinitionField = value;
                    this.RaisePropertyChanged("Definition");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VariationDescription", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public partial class VariationDescription : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VariantValueDescriptionField;
        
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
        public string VariantValueDescription {
            get {
                return this.VariantValueDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.VariantValueDescriptionField, value) != true)) {
                    this.VariantValueDescriptionField = value;
                    this.RaisePropertyChanged("VariantValueDescription");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ModelDefinition", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public partial class ModelDefinition : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string[]> ListPropertiesField;
        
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
        public System.Collections.Generic.Dictionary<string, string[]> ListProperties {
            get {
                return this.ListPropertiesField;
            }
            set {
                if ((object.ReferenceEquals(this.ListPropertiesField, value) != true)) {
                    this.ListPropertiesField = value;
                    this.RaisePropertyChanged("ListProperties");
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
    
    public partial class ModelFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] CategoryCodeListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] CategoryCodeList {
            get {
                return this.CategoryCodeListField;
            }
            set {
                if ((object.ReferenceEquals(this.CategoryCodeListField, value) != true)) {
                    this.CategoryCodeListField = value;
                    this.RaisePropertyChanged("CategoryCodeList");
                }
            }
        }
    }
    
    public partial class IdentifierRequest {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.IdentifierTypeEnum IdentifierTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ValueListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.IdentifierTypeEnum IdentifierType {
            get {
                return this.IdentifierTypeField;
            }
            set {
                if ((this.IdentifierTypeField.Equals(value) != true)) {
                    this.IdentifierTypeField = value;
                    this.RaisePropertyChanged("IdentifierType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ValueList {
            get {
                return this.ValueListField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueListField, value) != true)) {
                    this.ValueListField = value;
                    this.RaisePropertyChanged("ValueList");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IdentifierTypeEnum", Namespace="http://www.cdiscount.com")]
    public enum IdentifierTypeEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EAN = 0,
    }
    
    public partial class ProductListByIdentifierMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ProductByIdentifier[] ProductListByIdentifierField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ProductByIdentifier[] ProductListByIdentifier {
            get {
                return this.ProductListByIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductListByIdentifierField, value) != true)) {
                    this.ProductListByIdentifierField = value;
                    this.RaisePropertyChanged("ProductListByIdentifier");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductByIdentifier", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public partial class ProductByIdentifier : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BrandNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Marketplace.CDiscountAPI.ProductTypeEnum> ProductTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FatherProductIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasErrorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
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
        public string Ean {
            get {
                return this.EanField;
            }
            set {
                if ((object.ReferenceEquals(this.EanField, value) != true)) {
                    this.EanField = value;
                    this.RaisePropertyChanged("Ean");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BrandName {
            get {
                return this.BrandNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BrandNameField, value) != true)) {
                    this.BrandNameField = value;
                    this.RaisePropertyChanged("BrandName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<Marketplace.CDiscountAPI.ProductTypeEnum> ProductType {
            get {
                return this.ProductTypeField;
            }
            set {
                if ((this.ProductTypeField.Equals(value) != true)) {
                    this.ProductTypeField = value;
                    this.RaisePropertyChanged("ProductType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FatherProductId {
            get {
                return this.FatherProductIdField;
            }
            set {
                if ((object.ReferenceEquals(this.FatherProductIdField, value) != true)) {
                    this.FatherProductIdField = value;
                    this.RaisePropertyChanged("FatherProductId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasError {
            get {
                return this.HasErrorField;
            }
            set {
                if ((this.HasErrorField.Equals(value) != true)) {
                    this.HasErrorField = value;
                    this.RaisePropertyChanged("HasError");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductTypeEnum", Namespace="http://www.cdiscount.com")]
    public enum ProductTypeEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Standard = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Variant = 1,
    }
    
    public partial class PackageFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PackageIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PackageID {
            get {
                return this.PackageIDField;
            }
            set {
                if ((this.PackageIDField.Equals(value) != true)) {
                    this.PackageIDField = value;
                    this.RaisePropertyChanged("PackageID");
                }
            }
        }
    }
    
    public partial class OrderFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FetchOrderLinesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FetchOrderLines {
            get {
                return this.FetchOrderLinesField;
            }
            set {
                if ((this.FetchOrderLinesField.Equals(value) != true)) {
                    this.FetchOrderLinesField = value;
                    this.RaisePropertyChanged("FetchOrderLines");
                }
            }
        }
    }
    
    public partial class OfferPackageRequest {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZipFileFullPathField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ZipFileFullPath {
            get {
                return this.ZipFileFullPathField;
            }
            set {
                if ((object.ReferenceEquals(this.ZipFileFullPathField, value) != true)) {
                    this.ZipFileFullPathField = value;
                    this.RaisePropertyChanged("ZipFileFullPath");
                }
            }
        }
    }
    
    public partial class OfferFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] SellerProductIdListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] SellerProductIdList {
            get {
                return this.SellerProductIdListField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerProductIdListField, value) != true)) {
                    this.SellerProductIdListField = value;
                    this.RaisePropertyChanged("SellerProductIdList");
                }
            }
        }
    }
    
    public partial class OfferFilterPaginated {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PageNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PageNumber {
            get {
                return this.PageNumberField;
            }
            set {
                if ((this.PageNumberField.Equals(value) != true)) {
                    this.PageNumberField = value;
                    this.RaisePropertyChanged("PageNumber");
                }
            }
        }
    }
    
    public partial class Offer {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductEanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerProductIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductId {
            get {
                return this.ProductIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductIdField, value) != true)) {
                    this.ProductIdField = value;
                    this.RaisePropertyChanged("ProductId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductEan {
            get {
                return this.ProductEanField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductEanField, value) != true)) {
                    this.ProductEanField = value;
                    this.RaisePropertyChanged("ProductEan");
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
    }
    
    public partial class Order {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrderNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.OrderStateEnum OrderStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ValidatedTotalAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal InitialTotalShippingChargesAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ValidatedTotalShippingChargesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ShippedTotalShippingChargesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.Customer CustomerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.Address BillingAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.Address ShippingAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.OrderLine[] OrderLineListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.Voucher[] VoucherListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.OrderNumberField, value) != true)) {
                    this.OrderNumberField = value;
                    this.RaisePropertyChanged("OrderNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreationDate {
            get {
                return this.CreationDateField;
            }
            set {
                if ((this.CreationDateField.Equals(value) != true)) {
                    this.CreationDateField = value;
                    this.RaisePropertyChanged("CreationDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.OrderStateEnum OrderState {
            get {
                return this.OrderStateField;
            }
            set {
                if ((this.OrderStateField.Equals(value) != true)) {
                    this.OrderStateField = value;
                    this.RaisePropertyChanged("OrderState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ValidatedTotalAmount {
            get {
                return this.ValidatedTotalAmountField;
            }
            set {
                if ((this.ValidatedTotalAmountField.Equals(value) != true)) {
                    this.ValidatedTotalAmountField = value;
                    this.RaisePropertyChanged("ValidatedTotalAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal InitialTotalShippingChargesAmount {
            get {
                return this.InitialTotalShippingChargesAmountField;
            }
            set {
                if ((this.InitialTotalShippingChargesAmountField.Equals(value) != true)) {
                    this.InitialTotalShippingChargesAmountField = value;
                    this.RaisePropertyChanged("InitialTotalShippingChargesAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ValidatedTotalShippingCharges {
            get {
                return this.ValidatedTotalShippingChargesField;
            }
            set {
                if ((this.ValidatedTotalShippingChargesField.Equals(value) != true)) {
                    this.ValidatedTotalShippingChargesField = value;
                    this.RaisePropertyChanged("ValidatedTotalShippingCharges");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ShippedTotalShippingCharges {
            get {
                return this.ShippedTotalShippingChargesField;
            }
            set {
                if ((this.ShippedTotalShippingChargesField.Equals(value) != true)) {
                    this.ShippedTotalShippingChargesField = value;
                    this.RaisePropertyChanged("ShippedTotalShippingCharges");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.Customer Customer {
            get {
                return this.CustomerField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerField, value) != true)) {
                    this.CustomerField = value;
                    this.RaisePropertyChanged("Customer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.Address BillingAddress {
            get {
                return this.BillingAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingAddressField, value) != true)) {
                    this.BillingAddressField = value;
                    this.RaisePropertyChanged("BillingAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.Address ShippingAddress {
            get {
                return this.ShippingAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingAddressField, value) != true)) {
                    this.ShippingAddressField = value;
                    this.RaisePropertyChanged("ShippingAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.OrderLine[] OrderLineList {
            get {
                return this.OrderLineListField;
            }
            set {
                if ((object.ReferenceEquals(this.OrderLineListField, value) != true)) {
                    this.OrderLineListField = value;
                    this.RaisePropertyChanged("OrderLineList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.Voucher[] VoucherList {
            get {
                return this.VoucherListField;
            }
            set {
                if ((object.ReferenceEquals(this.VoucherListField, value) != true)) {
                    this.VoucherListField = value;
                    this.RaisePropertyChanged("VoucherList");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderLine", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public partial class OrderLine : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SkuField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SkuParentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SellerProductIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductEanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CategoryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int QuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal PurchasePriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ProductConditionEnum ProductConditionField;
        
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
        public string Sku {
            get {
                return this.SkuField;
            }
            set {
                if ((object.ReferenceEquals(this.SkuField, value) != true)) {
                    this.SkuField = value;
                    this.RaisePropertyChanged("Sku");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SkuParent {
            get {
                return this.SkuParentField;
            }
            set {
                if ((object.ReferenceEquals(this.SkuParentField, value) != true)) {
                    this.SkuParentField = value;
                    this.RaisePropertyChanged("SkuParent");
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
        public string ProductId {
            get {
                return this.ProductIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductIdField, value) != true)) {
                    this.ProductIdField = value;
                    this.RaisePropertyChanged("ProductId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductEan {
            get {
                return this.ProductEanField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductEanField, value) != true)) {
                    this.ProductEanField = value;
                    this.RaisePropertyChanged("ProductEan");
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
        public string CategoryCode {
            get {
                return this.CategoryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CategoryCodeField, value) != true)) {
                    this.CategoryCodeField = value;
                    this.RaisePropertyChanged("CategoryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Quantity {
            get {
                return this.QuantityField;
            }
            set {
                if ((this.QuantityField.Equals(value) != true)) {
                    this.QuantityField = value;
                    this.RaisePropertyChanged("Quantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PurchasePrice {
            get {
                return this.PurchasePriceField;
            }
            set {
                if ((this.PurchasePriceField.Equals(value) != true)) {
                    this.PurchasePriceField = value;
                    this.RaisePropertyChanged("PurchasePrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ProductConditionEnum ProductCondition {
            get {
                return this.ProductConditionField;
            }
            set {
                if ((this.ProductConditionField.Equals(value) != true)) {
                    this.ProductConditionField = value;
                    this.RaisePropertyChanged("ProductCondition");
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
    
    public partial class Customer {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Marketplace.CDiscountAPI.Civility> CivilityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingFirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingLastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EncryptedEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MobilePhoneField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerId {
            get {
                return this.CustomerIdField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerIdField, value) != true)) {
                    this.CustomerIdField = value;
                    this.RaisePropertyChanged("CustomerId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<Marketplace.CDiscountAPI.Civility> Civility {
            get {
                return this.CivilityField;
            }
            set {
                if ((this.CivilityField.Equals(value) != true)) {
                    this.CivilityField = value;
                    this.RaisePropertyChanged("Civility");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstNameField, value) != true)) {
                    this.FirstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastNameField, value) != true)) {
                    this.LastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShippingFirstName {
            get {
                return this.ShippingFirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingFirstNameField, value) != true)) {
                    this.ShippingFirstNameField = value;
                    this.RaisePropertyChanged("ShippingFirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShippingLastName {
            get {
                return this.ShippingLastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingLastNameField, value) != true)) {
                    this.ShippingLastNameField = value;
                    this.RaisePropertyChanged("ShippingLastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EncryptedEmail {
            get {
                return this.EncryptedEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EncryptedEmailField, value) != true)) {
                    this.EncryptedEmailField = value;
                    this.RaisePropertyChanged("EncryptedEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Phone {
            get {
                return this.PhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneField, value) != true)) {
                    this.PhoneField = value;
                    this.RaisePropertyChanged("Phone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MobilePhone {
            get {
                return this.MobilePhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.MobilePhoneField, value) != true)) {
                    this.MobilePhoneField = value;
                    this.RaisePropertyChanged("MobilePhone");
                }
            }
        }
    }
    
    public partial class Address {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StreetField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Address1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Address2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BuildingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApartmentNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PlaceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZipCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RelayIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InstructionsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyName {
            get {
                return this.CompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CompanyNameField, value) != true)) {
                    this.CompanyNameField = value;
                    this.RaisePropertyChanged("CompanyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Street {
            get {
                return this.StreetField;
            }
            set {
                if ((object.ReferenceEquals(this.StreetField, value) != true)) {
                    this.StreetField = value;
                    this.RaisePropertyChanged("Street");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address1 {
            get {
                return this.Address1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Address1Field, value) != true)) {
                    this.Address1Field = value;
                    this.RaisePropertyChanged("Address1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address2 {
            get {
                return this.Address2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Address2Field, value) != true)) {
                    this.Address2Field = value;
                    this.RaisePropertyChanged("Address2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Building {
            get {
                return this.BuildingField;
            }
            set {
                if ((object.ReferenceEquals(this.BuildingField, value) != true)) {
                    this.BuildingField = value;
                    this.RaisePropertyChanged("Building");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApartmentNumber {
            get {
                return this.ApartmentNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ApartmentNumberField, value) != true)) {
                    this.ApartmentNumberField = value;
                    this.RaisePropertyChanged("ApartmentNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlaceName {
            get {
                return this.PlaceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PlaceNameField, value) != true)) {
                    this.PlaceNameField = value;
                    this.RaisePropertyChanged("PlaceName");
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
        public string County {
            get {
                return this.CountyField;
            }
            set {
                if ((object.ReferenceEquals(this.CountyField, value) != true)) {
                    this.CountyField = value;
                    this.RaisePropertyChanged("County");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Country {
            get {
                return this.CountryField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryField, value) != true)) {
                    this.CountryField = value;
                    this.RaisePropertyChanged("Country");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelayId {
            get {
                return this.RelayIdField;
            }
            set {
                if ((object.ReferenceEquals(this.RelayIdField, value) != true)) {
                    this.RelayIdField = value;
                    this.RaisePropertyChanged("RelayId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Instructions {
            get {
                return this.InstructionsField;
            }
            set {
                if ((object.ReferenceEquals(this.InstructionsField, value) != true)) {
                    this.InstructionsField = value;
                    this.RaisePropertyChanged("Instructions");
                }
            }
        }
    }
    
    public partial class Voucher {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.RefundInformationMessage RefundInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CreateDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Marketplace.CDiscountAPI.VoucherSourceActor> SourceField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.RefundInformationMessage RefundInformation {
            get {
                return this.RefundInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.RefundInformationField, value) != true)) {
                    this.RefundInformationField = value;
                    this.RaisePropertyChanged("RefundInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                if ((this.CreateDateField.Equals(value) != true)) {
                    this.CreateDateField = value;
                    this.RaisePropertyChanged("CreateDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<Marketplace.CDiscountAPI.VoucherSourceActor> Source {
            get {
                return this.SourceField;
            }
            set {
                if ((this.SourceField.Equals(value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VoucherSourceActor", Namespace="http://www.cdiscount.com")]
    public enum VoucherSourceActor : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Seller = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Customer = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cdiscount = 2,
    }
    
    public partial class RefundInformationMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal AmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MotiveIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Amount {
            get {
                return this.AmountField;
            }
            set {
                if ((this.AmountField.Equals(value) != true)) {
                    this.AmountField = value;
                    this.RaisePropertyChanged("Amount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MotiveId {
            get {
                return this.MotiveIdField;
            }
            set {
                if ((this.MotiveIdField.Equals(value) != true)) {
                    this.MotiveIdField = value;
                    this.RaisePropertyChanged("MotiveId");
                }
            }
        }
    }
}
