using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Draderel.Marketplace.SumoScout {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:auctionwsdl")]
    public class Order : object, System.ComponentModel.INotifyPropertyChanged {

        private int sellerField;

        private bool sellerFieldSpecified;

        private int buyerField;

        private bool buyerFieldSpecified;

        private int statusField;

        private bool statusFieldSpecified;

        private string marketsNameField;

        private Address billingAddressField;

        private Address deliveryAddressField;

        private int prepareTimeField;

        private bool prepareTimeFieldSpecified;

        private int checkoutTimeField;

        private bool checkoutTimeFieldSpecified;

        private int finishedTimeField;

        private bool finishedTimeFieldSpecified;

        private int modifiedField;

        private bool modifiedFieldSpecified;

        private float sellerFeeField;

        private bool sellerFeeFieldSpecified;

        private float marketFeeField;

        private bool marketFeeFieldSpecified;

        private float beforeTaxField;

        private bool beforeTaxFieldSpecified;

        private float afterTaxField;

        private bool afterTaxFieldSpecified;

        private int quantityField;

        private bool quantityFieldSpecified;

        private int paymentIdField;

        private bool paymentIdFieldSpecified;

        private int shippingIdField;

        private bool shippingIdFieldSpecified;

        private int cancelationIdField;

        private bool cancelationIdFieldSpecified;

        private int paidField;

        private bool paidFieldSpecified;

        private int shippedField;

        private bool shippedFieldSpecified;

        private int ratedField;

        private bool ratedFieldSpecified;

        private int ratingReceivedField;

        private bool ratingReceivedFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int seller {
            get {
                return this.sellerField;
            }
            set {
                this.sellerField = value;
                this.RaisePropertyChanged("seller");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sellerSpecified {
            get {
                return this.sellerFieldSpecified;
            }
            set {
                this.sellerFieldSpecified = value;
                this.RaisePropertyChanged("sellerSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int buyer {
            get {
                return this.buyerField;
            }
            set {
                this.buyerField = value;
                this.RaisePropertyChanged("buyer");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool buyerSpecified {
            get {
                return this.buyerFieldSpecified;
            }
            set {
                this.buyerFieldSpecified = value;
                this.RaisePropertyChanged("buyerSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
                this.RaisePropertyChanged("statusSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string marketsName {
            get {
                return this.marketsNameField;
            }
            set {
                this.marketsNameField = value;
                this.RaisePropertyChanged("marketsName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Address billingAddress {
            get {
                return this.billingAddressField;
            }
            set {
                this.billingAddressField = value;
                this.RaisePropertyChanged("billingAddress");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Address deliveryAddress {
            get {
                return this.deliveryAddressField;
            }
            set {
                this.deliveryAddressField = value;
                this.RaisePropertyChanged("deliveryAddress");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int prepareTime {
            get {
                return this.prepareTimeField;
            }
            set {
                this.prepareTimeField = value;
                this.RaisePropertyChanged("prepareTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prepareTimeSpecified {
            get {
                return this.prepareTimeFieldSpecified;
            }
            set {
                this.prepareTimeFieldSpecified = value;
                this.RaisePropertyChanged("prepareTimeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int checkoutTime {
            get {
                return this.checkoutTimeField;
            }
            set {
                this.checkoutTimeField = value;
                this.RaisePropertyChanged("checkoutTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool checkoutTimeSpecified {
            get {
                return this.checkoutTimeFieldSpecified;
            }
            set {
                this.checkoutTimeFieldSpecified = value;
                this.RaisePropertyChanged("checkoutTimeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int finishedTime {
            get {
                return this.finishedTimeField;
            }
            set {
                this.finishedTimeField = value;
                this.RaisePropertyChanged("finishedTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool finishedTimeSpecified {
            get {
                return this.finishedTimeFieldSpecified;
            }
            set {
                this.finishedTimeFieldSpecified = value;
                this.RaisePropertyChanged("finishedTimeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int modified {
            get {
                return this.modifiedField;
            }
            set {
                this.modifiedField = value;
                this.RaisePropertyChanged("modified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool modifiedSpecified {
            get {
                return this.modifiedFieldSpecified;
            }
            set {
                this.modifiedFieldSpecified = value;
                this.RaisePropertyChanged("modifiedSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float sellerFee {
            get {
                return this.sellerFeeField;
            }
            set {
                this.sellerFeeField = value;
                this.RaisePropertyChanged("sellerFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sellerFeeSpecified {
            get {
                return this.sellerFeeFieldSpecified;
            }
            set {
                this.sellerFeeFieldSpecified = value;
                this.RaisePropertyChanged("sellerFeeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float marketFee {
            get {
                return this.marketFeeField;
            }
            set {
                this.marketFeeField = value;
                this.RaisePropertyChanged("marketFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool marketFeeSpecified {
            get {
                return this.marketFeeFieldSpecified;
            }
            set {
                this.marketFeeFieldSpecified = value;
                this.RaisePropertyChanged("marketFeeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float beforeTax {
            get {
                return this.beforeTaxField;
            }
            set {
                this.beforeTaxField = value;
                this.RaisePropertyChanged("beforeTax");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool beforeTaxSpecified {
            get {
                return this.beforeTaxFieldSpecified;
            }
            set {
                this.beforeTaxFieldSpecified = value;
                this.RaisePropertyChanged("beforeTaxSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float afterTax {
            get {
                return this.afterTaxField;
            }
            set {
                this.afterTaxField = value;
                this.RaisePropertyChanged("afterTax");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool afterTaxSpecified {
            get {
                return this.afterTaxFieldSpecified;
            }
            set {
                this.afterTaxFieldSpecified = value;
                this.RaisePropertyChanged("afterTaxSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
                this.RaisePropertyChanged("quantity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
                this.RaisePropertyChanged("quantitySpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int paymentId {
            get {
                return this.paymentIdField;
            }
            set {
                this.paymentIdField = value;
                this.RaisePropertyChanged("paymentId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentIdSpecified {
            get {
                return this.paymentIdFieldSpecified;
            }
            set {
                this.paymentIdFieldSpecified = value;
                this.RaisePropertyChanged("paymentIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int shippingId {
            get {
                return this.shippingIdField;
            }
            set {
                this.shippingIdField = value;
                this.RaisePropertyChanged("shippingId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shippingIdSpecified {
            get {
                return this.shippingIdFieldSpecified;
            }
            set {
                this.shippingIdFieldSpecified = value;
                this.RaisePropertyChanged("shippingIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int cancelationId {
            get {
                return this.cancelationIdField;
            }
            set {
                this.cancelationIdField = value;
                this.RaisePropertyChanged("cancelationId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cancelationIdSpecified {
            get {
                return this.cancelationIdFieldSpecified;
            }
            set {
                this.cancelationIdFieldSpecified = value;
                this.RaisePropertyChanged("cancelationIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int paid {
            get {
                return this.paidField;
            }
            set {
                this.paidField = value;
                this.RaisePropertyChanged("paid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paidSpecified {
            get {
                return this.paidFieldSpecified;
            }
            set {
                this.paidFieldSpecified = value;
                this.RaisePropertyChanged("paidSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int shipped {
            get {
                return this.shippedField;
            }
            set {
                this.shippedField = value;
                this.RaisePropertyChanged("shipped");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shippedSpecified {
            get {
                return this.shippedFieldSpecified;
            }
            set {
                this.shippedFieldSpecified = value;
                this.RaisePropertyChanged("shippedSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int rated {
            get {
                return this.ratedField;
            }
            set {
                this.ratedField = value;
                this.RaisePropertyChanged("rated");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ratedSpecified {
            get {
                return this.ratedFieldSpecified;
            }
            set {
                this.ratedFieldSpecified = value;
                this.RaisePropertyChanged("ratedSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ratingReceived {
            get {
                return this.ratingReceivedField;
            }
            set {
                this.ratingReceivedField = value;
                this.RaisePropertyChanged("ratingReceived");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ratingReceivedSpecified {
            get {
                return this.ratingReceivedFieldSpecified;
            }
            set {
                this.ratingReceivedFieldSpecified = value;
                this.RaisePropertyChanged("ratingReceivedSpecified");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:auctionwsdl")]
    public class Source : object, System.ComponentModel.INotifyPropertyChanged {

        private string nameField;

        private string immediateField;

        private string debugField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string immediate {
            get {
                return this.immediateField;
            }
            set {
                this.immediateField = value;
                this.RaisePropertyChanged("immediate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string debug {
            get {
                return this.debugField;
            }
            set {
                this.debugField = value;
                this.RaisePropertyChanged("debug");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:auctionwsdl")]
    public class ExternalCategoryFilter : object, System.ComponentModel.INotifyPropertyChanged {

        private string externalSourceField;

        private string externalCategoryIdField;

        private string externalCategoryNameField;

        private int externalCategoryLevelField;

        private bool externalCategoryLevelFieldSpecified;

        private int externalCategoryParentField;

        private bool externalCategoryParentFieldSpecified;

        private int externalCategoryLeafField;

        private bool externalCategoryLeafFieldSpecified;

        private string externalCategoryPathField;

        private string categoryIdField;

        private string categoryNameField;

        private int categoryLevelField;

        private bool categoryLevelFieldSpecified;

        private int categoryParentField;

        private bool categoryParentFieldSpecified;

        private int categoryPatternField;

        private bool categoryPatternFieldSpecified;

        private int categoryLeafField;

        private bool categoryLeafFieldSpecified;

        private string categoryPathField;

        private int categoryActiveField;

        private bool categoryActiveFieldSpecified;

        private string orderFieldField;

        private string orderField1;

        private int limitField;

        private bool limitFieldSpecified;

        private int offsetField;

        private bool offsetFieldSpecified;

        private int onlyInternalCategoriesField;

        private bool onlyInternalCategoriesFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string externalSource {
            get {
                return this.externalSourceField;
            }
            set {
                this.externalSourceField = value;
                this.RaisePropertyChanged("externalSource");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string externalCategoryId {
            get {
                return this.externalCategoryIdField;
            }
            set {
                this.externalCategoryIdField = value;
                this.RaisePropertyChanged("externalCategoryId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string externalCategoryName {
            get {
                return this.externalCategoryNameField;
            }
            set {
                this.externalCategoryNameField = value;
                this.RaisePropertyChanged("externalCategoryName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int externalCategoryLevel {
            get {
                return this.externalCategoryLevelField;
            }
            set {
                this.externalCategoryLevelField = value;
                this.RaisePropertyChanged("externalCategoryLevel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool externalCategoryLevelSpecified {
            get {
                return this.externalCategoryLevelFieldSpecified;
            }
            set {
                this.externalCategoryLevelFieldSpecified = value;
                this.RaisePropertyChanged("externalCategoryLevelSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int externalCategoryParent {
            get {
                return this.externalCategoryParentField;
            }
            set {
                this.externalCategoryParentField = value;
                this.RaisePropertyChanged("externalCategoryParent");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool externalCategoryParentSpecified {
            get {
                return this.externalCategoryParentFieldSpecified;
            }
            set {
                this.externalCategoryParentFieldSpecified = value;
                this.RaisePropertyChanged("externalCategoryParentSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int externalCategoryLeaf {
            get {
                return this.externalCategoryLeafField;
            }
            set {
                this.externalCategoryLeafField = value;
                this.RaisePropertyChanged("externalCategoryLeaf");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool externalCategoryLeafSpecified {
            get {
                return this.externalCategoryLeafFieldSpecified;
            }
            set {
                this.externalCategoryLeafFieldSpecified = value;
                this.RaisePropertyChanged("externalCategoryLeafSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string externalCategoryPath {
            get {
                return this.externalCategoryPathField;
            }
            set {
                this.externalCategoryPathField = value;
                this.RaisePropertyChanged("externalCategoryPath");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string categoryId {
            get {
                return this.categoryIdField;
            }
            set {
                this.categoryIdField = value;
                this.RaisePropertyChanged("categoryId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string categoryName {
            get {
                return this.categoryNameField;
            }
            set {
                this.categoryNameField = value;
                this.RaisePropertyChanged("categoryName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryLevel {
            get {
                return this.categoryLevelField;
            }
            set {
                this.categoryLevelField = value;
                this.RaisePropertyChanged("categoryLevel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool categoryLevelSpecified {
            get {
                return this.categoryLevelFieldSpecified;
            }
            set {
                this.categoryLevelFieldSpecified = value;
                this.RaisePropertyChanged("categoryLevelSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryParent {
            get {
                return this.categoryParentField;
            }
            set {
                this.categoryParentField = value;
                this.RaisePropertyChanged("categoryParent");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool categoryParentSpecified {
            get {
                return this.categoryParentFieldSpecified;
            }
            set {
                this.categoryParentFieldSpecified = value;
                this.RaisePropertyChanged("categoryParentSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryPattern {
            get {
                return this.categoryPatternField;
            }
            set {
                this.categoryPatternField = value;
                this.RaisePropertyChanged("categoryPattern");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool categoryPatternSpecified {
            get {
                return this.categoryPatternFieldSpecified;
            }
            set {
                this.categoryPatternFieldSpecified = value;
                this.RaisePropertyChanged("categoryPatternSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryLeaf {
            get {
                return this.categoryLeafField;
            }
            set {
                this.categoryLeafField = value;
                this.RaisePropertyChanged("categoryLeaf");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool categoryLeafSpecified {
            get {
                return this.categoryLeafFieldSpecified;
            }
            set {
                this.categoryLeafFieldSpecified = value;
                this.RaisePropertyChanged("categoryLeafSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string categoryPath {
            get {
                return this.categoryPathField;
            }
            set {
                this.categoryPathField = value;
                this.RaisePropertyChanged("categoryPath");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryActive {
            get {
                return this.categoryActiveField;
            }
            set {
                this.categoryActiveField = value;
                this.RaisePropertyChanged("categoryActive");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool categoryActiveSpecified {
            get {
                return this.categoryActiveFieldSpecified;
            }
            set {
                this.categoryActiveFieldSpecified = value;
                this.RaisePropertyChanged("categoryActiveSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string orderField {
            get {
                return this.orderFieldField;
            }
            set {
                this.orderFieldField = value;
                this.RaisePropertyChanged("orderField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string order {
            get {
                return this.orderField1;
            }
            set {
                this.orderField1 = value;
                this.RaisePropertyChanged("order");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
                this.RaisePropertyChanged("limit");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool limitSpecified {
            get {
                return this.limitFieldSpecified;
            }
            set {
                this.limitFieldSpecified = value;
                this.RaisePropertyChanged("limitSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
                this.RaisePropertyChanged("offset");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool offsetSpecified {
            get {
                return this.offsetFieldSpecified;
            }
            set {
                this.offsetFieldSpecified = value;
                this.RaisePropertyChanged("offsetSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int onlyInternalCategories {
            get {
                return this.onlyInternalCategoriesField;
            }
            set {
                this.onlyInternalCategoriesField = value;
                this.RaisePropertyChanged("onlyInternalCategories");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool onlyInternalCategoriesSpecified {
            get {
                return this.onlyInternalCategoriesFieldSpecified;
            }
            set {
                this.onlyInternalCategoriesFieldSpecified = value;
                this.RaisePropertyChanged("onlyInternalCategoriesSpecified");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:auctionwsdl")]
    public class CategoriesListData : object, System.ComponentModel.INotifyPropertyChanged {

        private CategoryData categoryField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public CategoryData category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
                this.RaisePropertyChanged("category");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:auctionwsdl")]
    public class CategoryData : object, System.ComponentModel.INotifyPropertyChanged {

        private string categoryNameField;

        private int categoryIdField;

        private int categoryParentField;

        private int categoryActiveField;

        private string categoryPathField;

        private int categoryItemsField;

        private int categoryLeafField;

        private int categoryFromField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string categoryName {
            get {
                return this.categoryNameField;
            }
            set {
                this.categoryNameField = value;
                this.RaisePropertyChanged("categoryName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryId {
            get {
                return this.categoryIdField;
            }
            set {
                this.categoryIdField = value;
                this.RaisePropertyChanged("categoryId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryParent {
            get {
                return this.categoryParentField;
            }
            set {
                this.categoryParentField = value;
                this.RaisePropertyChanged("categoryParent");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryActive {
            get {
                return this.categoryActiveField;
            }
            set {
                this.categoryActiveField = value;
                this.RaisePropertyChanged("categoryActive");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string categoryPath {
            get {
                return this.categoryPathField;
            }
            set {
                this.categoryPathField = value;
                this.RaisePropertyChanged("categoryPath");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryItems {
            get {
                return this.categoryItemsField;
            }
            set {
                this.categoryItemsField = value;
                this.RaisePropertyChanged("categoryItems");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryLeaf {
            get {
                return this.categoryLeafField;
            }
            set {
                this.categoryLeafField = value;
                this.RaisePropertyChanged("categoryLeaf");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int categoryFrom {
            get {
                return this.categoryFromField;
            }
            set {
                this.categoryFromField = value;
                this.RaisePropertyChanged("categoryFrom");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
