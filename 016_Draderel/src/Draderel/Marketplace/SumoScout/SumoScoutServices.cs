using System.Diagnostics;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows.Forms;

namespace Draderel.Marketplace.SumoScout {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getExistingItemsResponse", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public class getExistingItemsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Item[] existing;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Item[] nonExisting;
        
        public getExistingItemsResponse() {
        }
        
        public getExistingItemsResponse(string version, string result, string message, Item[] existing, Item[] nonExisting) {
            this.version = version;
            this.result = result;
            this.message = message;
            this.existing = existing;
            this.nonExisting = nonExisting;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getOrders", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public class getOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public Login login;
        
        public getOrdersRequest() {
        }
        
        public getOrdersRequest(string version, string message, Login login) {
            this.version = version;
            this.message = message;
            this.login = login;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getOrdersResponse", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public class getOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("order", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Order[] orders;
        
        public getOrdersResponse() {
        }
        
        public getOrdersResponse(string version, string result, string message, Order[] orders) {
            this.version = version;
            this.result = result;
            this.message = message;
            this.orders = orders;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactions", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public class getTransactionsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public Login login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public string target;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        public int num;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=5)]
        public int page;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=6)]
        public string fromDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=7)]
        public string toDate;
        
        public getTransactionsRequest() {
        }
        
        public getTransactionsRequest(string version, string message, Login login, string target, int num, int page, string fromDate, string toDate) {
            this.version = version;
            this.message = message;
            this.login = login;
            this.target = target;
            this.num = num;
            this.page = page;
            this.fromDate = fromDate;
            this.toDate = toDate;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactionsResponse", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public class getTransactionsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("error", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public JSONError[] json_errors;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("transaction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Transaction[] transactions;
        
        public getTransactionsResponse() {
        }
        
        public getTransactionsResponse(string version, string result, string message, JSONError[] json_errors, Transaction[] transactions) {
            this.version = version;
            this.result = result;
            this.message = message;
            this.json_errors = json_errors;
            this.transactions = transactions;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelTransaction", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public class cancelTransactionRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public Login login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public int transactionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        public int transactionKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=5)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public CancelTransactionItemnum[] itemnums;
        
        public cancelTransactionRequest() {
        }
        
        public cancelTransactionRequest(string version, string message, Login login, int transactionId, int transactionKey, CancelTransactionItemnum[] itemnums) {
            this.version = version;
            this.message = message;
            this.login = login;
            this.transactionId = transactionId;
            this.transactionKey = transactionKey;
            this.itemnums = itemnums;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelTransactionResponse", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public class cancelTransactionResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("error", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public JSONError[] json_errors;
        
        public cancelTransactionResponse() {
        }
        
        public cancelTransactionResponse(string version, string result, string message, JSONError[] json_errors) {
            this.version = version;
            this.result = result;
            this.message = message;
            this.json_errors = json_errors;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="listItemQuantities", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public class listItemQuantitiesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public Login login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public int seller;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        public int page;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=5)]
        public int count;
        
        public listItemQuantitiesRequest() {
        }
        
        public listItemQuantitiesRequest(string version, string message, Login login, int seller, int page, int count) {
            this.version = version;
            this.message = message;
            this.login = login;
            this.seller = seller;
            this.page = page;
            this.count = count;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="listItemQuantitiesResponse", WrapperNamespace="urn:auctionwsdl", IsWrapped=true)]
    public class listItemQuantitiesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Item[] item;
        
        public listItemQuantitiesResponse() {
        }
        
        public listItemQuantitiesResponse(string version, string result, string message, Item[] item) {
            this.version = version;
            this.result = result;
            this.message = message;
            this.item = item;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class auctionwsdlPortTypeClient : System.ServiceModel.ClientBase<auctionwsdlPortType>, auctionwsdlPortType {
        
        public auctionwsdlPortTypeClient() {
        }
        
        public auctionwsdlPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public auctionwsdlPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public auctionwsdlPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public auctionwsdlPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void getItem(ref string version, out string result, ref string message, Login login, ref Item item) {
            base.Channel.getItem(ref version, out result, ref message, login, ref item);
        }
        
        public void addItem(ref string version, out string result, ref string message, Login login, ref Item item) {
            base.Channel.addItem(ref version, out result, ref message, login, ref item);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addItemsResponse Draderel.Marketplace.SumoScout.auctionwsdlPortType.addItems(addItemsRequest request) {
            return base.Channel.addItems(request);
        }
        
        public string addItems(ref string version, ref string message, Login login, ref Item[] itemList, out int count) {
            addItemsRequest inValue = new addItemsRequest();
            inValue.version = version;
            inValue.message = message;
            inValue.login = login;
            inValue.itemList = itemList;
            addItemsResponse retVal = ((Draderel.Marketplace.SumoScout.auctionwsdlPortType)(this)).addItems(inValue);
            version = retVal.version;
            message = retVal.message;
            itemList = retVal.itemList;
            count = retVal.count;
            return retVal.result;
        }
        
        public void updateItem(ref string version, out string result, ref string message, Login login, ref Item item) {
            base.Channel.updateItem(ref version, out result, ref message, login, ref item);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateItemsResponse Draderel.Marketplace.SumoScout.auctionwsdlPortType.updateItems(updateItemsRequest request) {
            return base.Channel.updateItems(request);
        }
        
        public string updateItems(ref string version, ref string message, Login login, ref Item[] itemList, out int count) {
            updateItemsRequest inValue = new updateItemsRequest();
            inValue.version = version;
            inValue.message = message;
            inValue.login = login;
            inValue.itemList = itemList;
            updateItemsResponse retVal = ((Draderel.Marketplace.SumoScout.auctionwsdlPortType)(this)).updateItems(inValue);
            version = retVal.version;
            message = retVal.message;
            itemList = retVal.itemList;
            count = retVal.count;
            return retVal.result;
        }
        
        public void deleteItem(ref string version, out string result, ref string message, Login login, ref Item item) {
            base.Channel.deleteItem(ref version, out result, ref message, login, ref item);
        }
        
        public void deleteItemsBySeller(ref string version, out string result, ref string message, Login login, ref Item item) {
            base.Channel.deleteItemsBySeller(ref version, out result, ref message, login, ref item);
        }
        
        public void deleteItemsBySellerType2(ref string version, out string result, ref string message, Login login, ref Item item) {
            base.Channel.deleteItemsBySellerType2(ref version, out result, ref message, login, ref item);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCategories_noRPCResponse Draderel.Marketplace.SumoScout.auctionwsdlPortType.getCategories_noRPC(getCategories_noRPCRequest request) {
            return base.Channel.getCategories_noRPC(request);
        }
        
        public string getCategories_noRPC(ref string version, Login login, string parent, int depthlimit, out string message, out Category[] categories) {
            getCategories_noRPCRequest inValue = new getCategories_noRPCRequest();
            inValue.version = version;
            inValue.login = login;
            inValue.parent = parent;
            inValue.depthlimit = depthlimit;
            getCategories_noRPCResponse retVal = ((Draderel.Marketplace.SumoScout.auctionwsdlPortType)(this)).getCategories_noRPC(inValue);
            version = retVal.version;
            message = retVal.message;
            categories = retVal.categories;
            return retVal.result;
        }
        
        public void getCategory(ref string version, out string result, ref string message, out CategoryData category, Login login, int categoryId) {
            base.Channel.getCategory(ref version, out result, ref message, out category, login, categoryId);
        }
        
        public void getCategoryPath(ref string version, out string result, ref string message, Login login, int categoryId) {
            base.Channel.getCategoryPath(ref version, out result, ref message, login, categoryId);
        }
        
        public void getToken(ref string version, out string result, ref string message, out Item item, LoginPW login) {
            base.Channel.getToken(ref version, out result, ref message, out item, login);
        }
        
        public void getItemsCount(ref string version, out string result, ref string message, Login login, int seller) {
            base.Channel.getItemsCount(ref version, out result, ref message, login, seller);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getExistingItemsResponse Draderel.Marketplace.SumoScout.auctionwsdlPortType.getExistingItems(getExistingItemsRequest request) {
            return base.Channel.getExistingItems(request);
        }
        
        public string getExistingItems(ref string version, ref string message, Login login, int seller, Item[] itemList, out Item[] existing, out Item[] nonExisting) {
            getExistingItemsRequest inValue = new getExistingItemsRequest();
            inValue.version = version;
            inValue.message = message;
            inValue.login = login;
            inValue.seller = seller;
            inValue.itemList = itemList;
            getExistingItemsResponse retVal = ((Draderel.Marketplace.SumoScout.auctionwsdlPortType)(this)).getExistingItems(inValue);
            version = retVal.version;
            message = retVal.message;
            existing = retVal.existing;
            nonExisting = retVal.nonExisting;
            return retVal.result;
        }
        
        public void getTerms(ref string version, out string result, ref string message, out Terms terms, Login login, int sellernum) {
            base.Channel.getTerms(ref version, out result, ref message, out terms, login, sellernum);
        }
        
        public void addTerms(ref string version, out string result, ref string message, Login login, int sellernum, ref Terms terms) {
            base.Channel.addTerms(ref version, out result, ref message, login, sellernum, ref terms);
        }
        
        public void deleteTerms(ref string version, out string result, ref string message, out Terms terms, Login login, int sellernum) {
            base.Channel.deleteTerms(ref version, out result, ref message, out terms, login, sellernum);
        }
        
        public void addCategory(ref string version, out string result, ref string message, out CategoryData category1, Login login, Category category, Category category2) {
            base.Channel.addCategory(ref version, out result, ref message, out category1, login, category, category2);
        }
        
        public void deleteCategory(ref string version, out string result, ref string message, out CategoryData category1, Login login, Category category, Category category2) {
            base.Channel.deleteCategory(ref version, out result, ref message, out category1, login, category, category2);
        }
        
        public void changeCategoryName(ref string version, out string result, ref string message, out CategoryData category, Login login, int categoryId, string categoryName, string categoryPath) {
            base.Channel.changeCategoryName(ref version, out result, ref message, out category, login, categoryId, categoryName, categoryPath);
        }
        
        public void changeCategoryFrom(ref string version, out string result, ref string message, out CategoryData category, Login login, int categoryId, int categoryFrom) {
            base.Channel.changeCategoryFrom(ref version, out result, ref message, out category, login, categoryId, categoryFrom);
        }
        
        public void moveItems(ref string version, out string result, ref string message, out CategoryData category1, Login login, Category category, Category category2) {
            base.Channel.moveItems(ref version, out result, ref message, out category1, login, category, category2);
        }
        
        public void addExternalCategory(ref string version, out string result, ref string message, Login login, ExternalCategory category) {
            base.Channel.addExternalCategory(ref version, out result, ref message, login, category);
        }
        
        public void addExternalCategories(ref string version, out string result, ref string message, Login login, ExternalCategories categories) {
            base.Channel.addExternalCategories(ref version, out result, ref message, login, categories);
        }
        
        public void updateExternalCategory(ref string version, out string result, ref string message, Login login, ExternalCategory category) {
            base.Channel.updateExternalCategory(ref version, out result, ref message, login, category);
        }
        
        public void deleteExternalCategory(ref string version, out string result, ref string message, Login login, ExternalCategory category) {
            base.Channel.deleteExternalCategory(ref version, out result, ref message, login, category);
        }
        
        public void getExternalCategory(ref string version, out string result, ref string message, Login login, ref ExternalCategory category) {
            base.Channel.getExternalCategory(ref version, out result, ref message, login, ref category);
        }
        
        public void getCategoriesList(ref string version, out string result, ref string message, out CategoriesListData categories, out int count, Login login, CategoryFilter filter) {
            base.Channel.getCategoriesList(ref version, out result, ref message, out categories, out count, login, filter);
        }
        
        public void getExternalCategoriesList(ref string version, out string result, ref string message, out ExternalCategories categories, out int count, Login login, ExternalCategoryFilter filter) {
            base.Channel.getExternalCategoriesList(ref version, out result, ref message, out categories, out count, login, filter);
        }
        
        public void addSource(ref string version, out string result, ref string message, Login login, Source source) {
            base.Channel.addSource(ref version, out result, ref message, login, source);
        }
        
        public void updateSource(ref string version, out string result, ref string message, Login login, Source source) {
            base.Channel.updateSource(ref version, out result, ref message, login, source);
        }
        
        public void deleteSource(ref string version, out string result, ref string message, Login login, Source source) {
            base.Channel.deleteSource(ref version, out result, ref message, login, source);
        }
        
        public void getSource(ref string version, out string result, ref string message, Login login, ref Source source) {
            base.Channel.getSource(ref version, out result, ref message, login, ref source);
        }
        
        public void getSourcesList(ref string version, out string result, ref string message, out ExternalCategories categories, Login login) {
            base.Channel.getSourcesList(ref version, out result, ref message, out categories, login);
        }
        
        public void startImportSession(ref string version, out string result, ref string message, Login login, int sellernum) {
            base.Channel.startImportSession(ref version, out result, ref message, login, sellernum);
        }
        
        public void endImportSession(ref string version, out string result, ref string message, Login login, int sellernum) {
            base.Channel.endImportSession(ref version, out result, ref message, login, sellernum);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrdersResponse Draderel.Marketplace.SumoScout.auctionwsdlPortType.getOrders(getOrdersRequest request) {
            return base.Channel.getOrders(request);
        }
        
        public string getOrders(ref string version, ref string message, Login login, out Order[] orders) {
            getOrdersRequest inValue = new getOrdersRequest();
            inValue.version = version;
            inValue.message = message;
            inValue.login = login;
            getOrdersResponse retVal = ((Draderel.Marketplace.SumoScout.auctionwsdlPortType)(this)).getOrders(inValue);
            version = retVal.version;
            message = retVal.message;
            orders = retVal.orders;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTransactionsResponse Draderel.Marketplace.SumoScout.auctionwsdlPortType.getTransactions(getTransactionsRequest request) {
            return base.Channel.getTransactions(request);
        }
        
        public string getTransactions(ref string version, ref string message, Login login, string target, int num, int page, string fromDate, string toDate, out JSONError[] json_errors, out Transaction[] transactions) {
            getTransactionsRequest inValue = new getTransactionsRequest();
            inValue.version = version;
            inValue.message = message;
            inValue.login = login;
            inValue.target = target;
            inValue.num = num;
            inValue.page = page;
            inValue.fromDate = fromDate;
            inValue.toDate = toDate;
            getTransactionsResponse retVal = ((Draderel.Marketplace.SumoScout.auctionwsdlPortType)(this)).getTransactions(inValue);
            version = retVal.version;
            message = retVal.message;
            json_errors = retVal.json_errors;
            transactions = retVal.transactions;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cancelTransactionResponse Draderel.Marketplace.SumoScout.auctionwsdlPortType.cancelTransaction(cancelTransactionRequest request) {
            return base.Channel.cancelTransaction(request);
        }
        
        public string cancelTransaction(ref string version, ref string message, Login login, int transactionId, int transactionKey, CancelTransactionItemnum[] itemnums, out JSONError[] json_errors) {
            cancelTransactionRequest inValue = new cancelTransactionRequest();
            inValue.version = version;
            inValue.message = message;
            inValue.login = login;
            inValue.transactionId = transactionId;
            inValue.transactionKey = transactionKey;
            inValue.itemnums = itemnums;
            cancelTransactionResponse retVal = ((Draderel.Marketplace.SumoScout.auctionwsdlPortType)(this)).cancelTransaction(inValue);
            version = retVal.version;
            message = retVal.message;
            json_errors = retVal.json_errors;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        listItemQuantitiesResponse Draderel.Marketplace.SumoScout.auctionwsdlPortType.listItemQuantities(listItemQuantitiesRequest request) {
            return base.Channel.listItemQuantities(request);
        }
        
        public string listItemQuantities(ref string version, ref string message, Login login, int seller, int page, int count, out Item[] item) {
            listItemQuantitiesRequest inValue = new listItemQuantitiesRequest();
            inValue.version = version;
            inValue.message = message;
            inValue.login = login;
            inValue.seller = seller;
            inValue.page = page;
            inValue.count = count;
            listItemQuantitiesResponse retVal = ((Draderel.Marketplace.SumoScout.auctionwsdlPortType)(this)).listItemQuantities(inValue);
            version = retVal.version;
            message = retVal.message;
            item = retVal.item;
            return retVal.result;
        }
    }
}
