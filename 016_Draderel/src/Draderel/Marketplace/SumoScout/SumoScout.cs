namespace Draderel.Marketplace.SumoScout {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:auctionwsdl")]
    public partial class Item : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int itemnumField;
        
        private bool itemnumFieldSpecified;
        
        private float item_priceField;
        
        private bool item_priceFieldSpecified;
        
        private string item_eanField;
        
        private int item_quantityField;
        
        private bool item_quantityFieldSpecified;
        
        private int item_hiddenField;
        
        private bool item_hiddenFieldSpecified;
        
        private int item_disable_globalField;
        
        private bool item_disable_globalFieldSpecified;
        
        private string item_location_cityField;
        
        private string item_location_countryField;
        
        private string item_location_zipField;
        
        private string item_titleField;
        
        private string item_subtitleField;
        
        private string item_descriptionField;
        
        private string item_description_tagsField;
        
        private Image[] imagesField;
        
        private ItemCategory category_1Field;
        
        private ItemCategory category_2Field;
        
        private ItemCategory category_3Field;
        
        private float item_shipping_priceField;
        
        private bool item_shipping_priceFieldSpecified;
        
        private float item_taxField;
        
        private bool item_taxFieldSpecified;
        
        private float item_weightField;
        
        private bool item_weightFieldSpecified;
        
        private float item_volumeField;
        
        private bool item_volumeFieldSpecified;
        
        private string unique_idField;
        
        private int item_conditionField;
        
        private bool item_conditionFieldSpecified;
        
        private string variant_groupField;
        
        private Attribute[] attributesField;
        
        private Variant[] variantsField;
        
        private int ppu_idField;
        
        private bool ppu_idFieldSpecified;
        
        private string item_price_per_unitField;
        
        private int seller_country_group1Field;
        
        private bool seller_country_group1FieldSpecified;
        
        private int seller_country_group2Field;
        
        private bool seller_country_group2FieldSpecified;
        
        private int seller_country_group3Field;
        
        private bool seller_country_group3FieldSpecified;
        
        private int seller_country_group4Field;
        
        private bool seller_country_group4FieldSpecified;
        
        private int seller_country_group5Field;
        
        private bool seller_country_group5FieldSpecified;
        
        private int sellerField;
        
        private bool sellerFieldSpecified;
        
        private string sourceField;
        
        private int create_on_updateField;
        
        private bool create_on_updateFieldSpecified;
        
        private float item_unit_quantityField;
        
        private bool item_unit_quantityFieldSpecified;
        
        private string item_unit_typeField;
        
        private float item_base_priceField;
        
        private bool item_base_priceFieldSpecified;
        
        private int item_show_saleField;
        
        private bool item_show_saleFieldSpecified;
        
        private int item_sale_typeField;
        
        private bool item_sale_typeFieldSpecified;
        
        private string item_skuField;
        
        private int error_statusField;
        
        private bool error_statusFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int itemnum {
            get {
                return this.itemnumField;
            }
            set {
                this.itemnumField = value;
                this.RaisePropertyChanged("itemnum");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool itemnumSpecified {
            get {
                return this.itemnumFieldSpecified;
            }
            set {
                this.itemnumFieldSpecified = value;
                this.RaisePropertyChanged("itemnumSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float item_price {
            get {
                return this.item_priceField;
            }
            set {
                this.item_priceField = value;
                this.RaisePropertyChanged("item_price");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_priceSpecified {
            get {
                return this.item_priceFieldSpecified;
            }
            set {
                this.item_priceFieldSpecified = value;
                this.RaisePropertyChanged("item_priceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_ean {
            get {
                return this.item_eanField;
            }
            set {
                this.item_eanField = value;
                this.RaisePropertyChanged("item_ean");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int item_quantity {
            get {
                return this.item_quantityField;
            }
            set {
                this.item_quantityField = value;
                this.RaisePropertyChanged("item_quantity");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_quantitySpecified {
            get {
                return this.item_quantityFieldSpecified;
            }
            set {
                this.item_quantityFieldSpecified = value;
                this.RaisePropertyChanged("item_quantitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int item_hidden {
            get {
                return this.item_hiddenField;
            }
            set {
                this.item_hiddenField = value;
                this.RaisePropertyChanged("item_hidden");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_hiddenSpecified {
            get {
                return this.item_hiddenFieldSpecified;
            }
            set {
                this.item_hiddenFieldSpecified = value;
                this.RaisePropertyChanged("item_hiddenSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int item_disable_global {
            get {
                return this.item_disable_globalField;
            }
            set {
                this.item_disable_globalField = value;
                this.RaisePropertyChanged("item_disable_global");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_disable_globalSpecified {
            get {
                return this.item_disable_globalFieldSpecified;
            }
            set {
                this.item_disable_globalFieldSpecified = value;
                this.RaisePropertyChanged("item_disable_globalSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_location_city {
            get {
                return this.item_location_cityField;
            }
            set {
                this.item_location_cityField = value;
                this.RaisePropertyChanged("item_location_city");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_location_country {
            get {
                return this.item_location_countryField;
            }
            set {
                this.item_location_countryField = value;
                this.RaisePropertyChanged("item_location_country");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_location_zip {
            get {
                return this.item_location_zipField;
            }
            set {
                this.item_location_zipField = value;
                this.RaisePropertyChanged("item_location_zip");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_title {
            get {
                return this.item_titleField;
            }
            set {
                this.item_titleField = value;
                this.RaisePropertyChanged("item_title");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_subtitle {
            get {
                return this.item_subtitleField;
            }
            set {
                this.item_subtitleField = value;
                this.RaisePropertyChanged("item_subtitle");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_description {
            get {
                return this.item_descriptionField;
            }
            set {
                this.item_descriptionField = value;
                this.RaisePropertyChanged("item_description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_description_tags {
            get {
                return this.item_description_tagsField;
            }
            set {
                this.item_description_tagsField = value;
                this.RaisePropertyChanged("item_description_tags");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("image", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Image[] images {
            get {
                return this.imagesField;
            }
            set {
                this.imagesField = value;
                this.RaisePropertyChanged("images");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ItemCategory category_1 {
            get {
                return this.category_1Field;
            }
            set {
                this.category_1Field = value;
                this.RaisePropertyChanged("category_1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ItemCategory category_2 {
            get {
                return this.category_2Field;
            }
            set {
                this.category_2Field = value;
                this.RaisePropertyChanged("category_2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ItemCategory category_3 {
            get {
                return this.category_3Field;
            }
            set {
                this.category_3Field = value;
                this.RaisePropertyChanged("category_3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float item_shipping_price {
            get {
                return this.item_shipping_priceField;
            }
            set {
                this.item_shipping_priceField = value;
                this.RaisePropertyChanged("item_shipping_price");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_shipping_priceSpecified {
            get {
                return this.item_shipping_priceFieldSpecified;
            }
            set {
                this.item_shipping_priceFieldSpecified = value;
                this.RaisePropertyChanged("item_shipping_priceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float item_tax {
            get {
                return this.item_taxField;
            }
            set {
                this.item_taxField = value;
                this.RaisePropertyChanged("item_tax");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_taxSpecified {
            get {
                return this.item_taxFieldSpecified;
            }
            set {
                this.item_taxFieldSpecified = value;
                this.RaisePropertyChanged("item_taxSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float item_weight {
            get {
                return this.item_weightField;
            }
            set {
                this.item_weightField = value;
                this.RaisePropertyChanged("item_weight");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_weightSpecified {
            get {
                return this.item_weightFieldSpecified;
            }
            set {
                this.item_weightFieldSpecified = value;
                this.RaisePropertyChanged("item_weightSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float item_volume {
            get {
                return this.item_volumeField;
            }
            set {
                this.item_volumeField = value;
                this.RaisePropertyChanged("item_volume");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_volumeSpecified {
            get {
                return this.item_volumeFieldSpecified;
            }
            set {
                this.item_volumeFieldSpecified = value;
                this.RaisePropertyChanged("item_volumeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string unique_id {
            get {
                return this.unique_idField;
            }
            set {
                this.unique_idField = value;
                this.RaisePropertyChanged("unique_id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int item_condition {
            get {
                return this.item_conditionField;
            }
            set {
                this.item_conditionField = value;
                this.RaisePropertyChanged("item_condition");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_conditionSpecified {
            get {
                return this.item_conditionFieldSpecified;
            }
            set {
                this.item_conditionFieldSpecified = value;
                this.RaisePropertyChanged("item_conditionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string variant_group {
            get {
                return this.variant_groupField;
            }
            set {
                this.variant_groupField = value;
                this.RaisePropertyChanged("variant_group");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("attribute", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Attribute[] attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
                this.RaisePropertyChanged("attributes");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("variant", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Variant[] variants {
            get {
                return this.variantsField;
            }
            set {
                this.variantsField = value;
                this.RaisePropertyChanged("variants");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ppu_id {
            get {
                return this.ppu_idField;
            }
            set {
                this.ppu_idField = value;
                this.RaisePropertyChanged("ppu_id");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ppu_idSpecified {
            get {
                return this.ppu_idFieldSpecified;
            }
            set {
                this.ppu_idFieldSpecified = value;
                this.RaisePropertyChanged("ppu_idSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_price_per_unit {
            get {
                return this.item_price_per_unitField;
            }
            set {
                this.item_price_per_unitField = value;
                this.RaisePropertyChanged("item_price_per_unit");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int seller_country_group1 {
            get {
                return this.seller_country_group1Field;
            }
            set {
                this.seller_country_group1Field = value;
                this.RaisePropertyChanged("seller_country_group1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool seller_country_group1Specified {
            get {
                return this.seller_country_group1FieldSpecified;
            }
            set {
                this.seller_country_group1FieldSpecified = value;
                this.RaisePropertyChanged("seller_country_group1Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int seller_country_group2 {
            get {
                return this.seller_country_group2Field;
            }
            set {
                this.seller_country_group2Field = value;
                this.RaisePropertyChanged("seller_country_group2");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool seller_country_group2Specified {
            get {
                return this.seller_country_group2FieldSpecified;
            }
            set {
                this.seller_country_group2FieldSpecified = value;
                this.RaisePropertyChanged("seller_country_group2Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int seller_country_group3 {
            get {
                return this.seller_country_group3Field;
            }
            set {
                this.seller_country_group3Field = value;
                this.RaisePropertyChanged("seller_country_group3");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool seller_country_group3Specified {
            get {
                return this.seller_country_group3FieldSpecified;
            }
            set {
                this.seller_country_group3FieldSpecified = value;
                this.RaisePropertyChanged("seller_country_group3Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int seller_country_group4 {
            get {
                return this.seller_country_group4Field;
            }
            set {
                this.seller_country_group4Field = value;
                this.RaisePropertyChanged("seller_country_group4");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool seller_country_group4Specified {
            get {
                return this.seller_country_group4FieldSpecified;
            }
            set {
                this.seller_country_group4FieldSpecified = value;
                this.RaisePropertyChanged("seller_country_group4Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int seller_country_group5 {
            get {
                return this.seller_country_group5Field;
            }
            set {
                this.seller_country_group5Field = value;
                this.RaisePropertyChanged("seller_country_group5");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool seller_country_group5Specified {
            get {
                return this.seller_country_group5FieldSpecified;
            }
            set {
                this.seller_country_group5FieldSpecified = value;
                this.RaisePropertyChanged("seller_country_group5Specified");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
                this.RaisePropertyChanged("source");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int create_on_update {
            get {
                return this.create_on_updateField;
            }
            set {
                this.create_on_updateField = value;
                this.RaisePropertyChanged("create_on_update");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool create_on_updateSpecified {
            get {
                return this.create_on_updateFieldSpecified;
            }
            set {
                this.create_on_updateFieldSpecified = value;
                this.RaisePropertyChanged("create_on_updateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float item_unit_quantity {
            get {
                return this.item_unit_quantityField;
            }
            set {
                this.item_unit_quantityField = value;
                this.RaisePropertyChanged("item_unit_quantity");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_unit_quantitySpecified {
            get {
                return this.item_unit_quantityFieldSpecified;
            }
            set {
                this.item_unit_quantityFieldSpecified = value;
                this.RaisePropertyChanged("item_unit_quantitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_unit_type {
            get {
                return this.item_unit_typeField;
            }
            set {
                this.item_unit_typeField = value;
                this.RaisePropertyChanged("item_unit_type");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float item_base_price {
            get {
                return this.item_base_priceField;
            }
            set {
                this.item_base_priceField = value;
                this.RaisePropertyChanged("item_base_price");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_base_priceSpecified {
            get {
                return this.item_base_priceFieldSpecified;
            }
            set {
                this.item_base_priceFieldSpecified = value;
                this.RaisePropertyChanged("item_base_priceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int item_show_sale {
            get {
                return this.item_show_saleField;
            }
            set {
                this.item_show_saleField = value;
                this.RaisePropertyChanged("item_show_sale");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_show_saleSpecified {
            get {
                return this.item_show_saleFieldSpecified;
            }
            set {
                this.item_show_saleFieldSpecified = value;
                this.RaisePropertyChanged("item_show_saleSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int item_sale_type {
            get {
                return this.item_sale_typeField;
            }
            set {
                this.item_sale_typeField = value;
                this.RaisePropertyChanged("item_sale_type");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool item_sale_typeSpecified {
            get {
                return this.item_sale_typeFieldSpecified;
            }
            set {
                this.item_sale_typeFieldSpecified = value;
                this.RaisePropertyChanged("item_sale_typeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string item_sku {
            get {
                return this.item_skuField;
            }
            set {
                this.item_skuField = value;
                this.RaisePropertyChanged("item_sku");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int error_status {
            get {
                return this.error_statusField;
            }
            set {
                this.error_statusField = value;
                this.RaisePropertyChanged("error_status");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool error_statusSpecified {
            get {
                return this.error_statusFieldSpecified;
            }
            set {
                this.error_statusFieldSpecified = value;
                this.RaisePropertyChanged("error_statusSpecified");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addItems", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public partial class addItemsRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string message;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public Login login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Item[] itemList;
        
        public addItemsRequest() {
        }
        
        public addItemsRequest(string version, string message, Login login, Item[] itemList) {
            this.version = version;
            this.message = message;
            this.login = login;
            this.itemList = itemList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addItemsResponse", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public partial class addItemsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Item[] itemList;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        public int count;
        
        public addItemsResponse() {
        }
        
        public addItemsResponse(string version, string result, string message, Item[] itemList, int count) {
            this.version = version;
            this.result = result;
            this.message = message;
            this.itemList = itemList;
            this.count = count;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateItems", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public partial class updateItemsRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string message;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public Login login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Item[] itemList;
        
        public updateItemsRequest() {
        }
        
        public updateItemsRequest(string version, string message, Login login, Item[] itemList) {
            this.version = version;
            this.message = message;
            this.login = login;
            this.itemList = itemList;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateItemsResponse", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public partial class updateItemsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Item[] itemList;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        public int count;
        
        public updateItemsResponse() {
        }
        
        public updateItemsResponse(string version, string result, string message, Item[] itemList, int count) {
            this.version = version;
            this.result = result;
            this.message = message;
            this.itemList = itemList;
            this.count = count;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCategories_noRPC", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public partial class getCategories_noRPCRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public Login login;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string parent;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public int depthlimit;
        
        public getCategories_noRPCRequest() {
        }
        
        public getCategories_noRPCRequest(string version, Login login, string parent, int depthlimit) {
            this.version = version;
            this.login = login;
            this.parent = parent;
            this.depthlimit = depthlimit;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCategories_noRPCResponse", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public partial class getCategories_noRPCResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("category", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Category[] categories;
        
        public getCategories_noRPCResponse() {
        }
        
        public getCategories_noRPCResponse(string version, string result, string message, Category[] categories) {
            this.version = version;
            this.result = result;
            this.message = message;
            this.categories = categories;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getExistingItems", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public partial class getExistingItemsRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string message;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public Login login;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public int seller;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Item[] itemList;
        
        public getExistingItemsRequest() {
        }
        
        public getExistingItemsRequest(string version, string message, Login login, int seller, Item[] itemList) {
            this.version = version;
            this.message = message;
            this.login = login;
            this.seller = seller;
            this.itemList = itemList;
        }
    }
}
