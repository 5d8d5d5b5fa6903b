using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace Draderel.Marketplace.SumoScout
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "urn:auctionwsdl", ConfigurationName = "SumoScout.auctionwsdlPortType")]
    public interface auctionwsdlPortType
    {
        [OperationContract(Action = "urn:auctionwsdl#getItem", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getItem(ref string version, out string result, ref string message, Login login, ref Item item);

        [OperationContract(Action = "urn:auctionwsdl#addItem", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void addItem(ref string version, out string result, ref string message, Login login, ref Item item);

        [OperationContract(Action = "urn:auctionwsdl#addItems", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        addItemsResponse addItems(addItemsRequest request);

        [OperationContract(Action = "urn:auctionwsdl#updateItem", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void updateItem(ref string version, out string result, ref string message, Login login, ref Item item);

        [OperationContract(Action = "urn:auctionwsdl#updateItems", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        updateItemsResponse updateItems(updateItemsRequest request);

        [OperationContract(Action = "urn:auctionwsdl#deleteItem", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void deleteItem(ref string version, out string result, ref string message, Login login, ref Item item);

        [OperationContract(Action = "urn:auctionwsdl#deleteItemsBySeller", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void deleteItemsBySeller(ref string version, out string result, ref string message, Login login, ref Item item);

        [OperationContract(Action = "urn:auctionwsdl#deleteItemsBySellerType2", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void deleteItemsBySellerType2(ref string version, out string result, ref string message, Login login,
            ref Item item);

        [OperationContract(Action = "urn:auctionwsdl#getCategories_noRPC", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        getCategories_noRPCResponse getCategories_noRPC(getCategories_noRPCRequest request);

        [OperationContract(Action = "urn:auctionwsdl#getCategory", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getCategory(ref string version, out string result, ref string message, out CategoryData category,
            Login login, int categoryId);

        [OperationContract(Action = "urn:auctionwsdl#getCategoryPath", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getCategoryPath(ref string version, out string result, ref string message, Login login, int categoryId);

        [OperationContract(Action = "urn:auctionwsdl#getToken", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getToken(ref string version, out string result, ref string message, out Item item, LoginPW login);

        [OperationContract(Action = "urn:auctionwsdl#getItemsCount", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getItemsCount(ref string version, out string result, ref string message, Login login, int seller);

        [OperationContract(Action = "urn:auctionwsdl#getExistingItems", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        getExistingItemsResponse getExistingItems(getExistingItemsRequest request);

        [OperationContract(Action = "urn:auctionwsdl#getTerms", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getTerms(ref string version, out string result, ref string message, out Terms terms, Login login, int sellernum);

        [OperationContract(Action = "urn:auctionwsdl#addTerms", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void addTerms(ref string version, out string result, ref string message, Login login, int sellernum, ref Terms terms);

        [OperationContract(Action = "urn:auctionwsdl#deleteTerms", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void deleteTerms(ref string version, out string result, ref string message, out Terms terms, Login login, int sellernum);

        [OperationContract(Action = "urn:auctionwsdl#addCategory", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void addCategory(ref string version, out string result, ref string message,
                         [MessageParameter(Name = "category")] out CategoryData category1, Login login, Category category, Category category2);

        [OperationContract(Action = "urn:auctionwsdl#deleteCategory", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void deleteCategory(ref string version, out string result, ref string message,
                            [MessageParameter(Name = "category")] out CategoryData category1, Login login, Category category, Category category2);

        [OperationContract(Action = "urn:auctionwsdl#changeCategoryName", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void changeCategoryName(ref string version, out string result, ref string message, out CategoryData category, Login login,
            int categoryId, string categoryName, string categoryPath);

        [OperationContract(Action = "urn:auctionwsdl#changeCategoryFrom", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void changeCategoryFrom(ref string version, out string result, ref string message, out CategoryData category, Login login, int categoryId, int categoryFrom);

        [OperationContract(Action = "urn:auctionwsdl#moveItems", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void moveItems(ref string version, out string result, ref string message,
                       [MessageParameter(Name = "category")] out CategoryData category1, Login login, Category category, Category category2);

        [OperationContract(Action = "urn:auctionwsdl#addExternalCategory", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void addExternalCategory(ref string version, out string result, ref string message, Login login,
            ExternalCategory category);

        [OperationContract(Action = "urn:auctionwsdl#addExternalCategories", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void addExternalCategories(ref string version, out string result, ref string message, Login login,
            ExternalCategories categories);

        [OperationContract(Action = "urn:auctionwsdl#updateExternalCategory", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void updateExternalCategory(ref string version, out string result, ref string message, Login login,
            ExternalCategory category);

        [OperationContract(Action = "urn:auctionwsdl#deleteExternalCategory", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void deleteExternalCategory(ref string version, out string result, ref string message, Login login,
            ExternalCategory category);

        [OperationContract(Action = "urn:auctionwsdl#getExternalCategory", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getExternalCategory(ref string version, out string result, ref string message, Login login,
            ref ExternalCategory category);

        [OperationContract(Action = "urn:auctionwsdl#getCategoriesList", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getCategoriesList(ref string version, out string result, ref string message,
            out CategoriesListData categories, out int count, Login login, CategoryFilter filter);

        [OperationContract(Action = "urn:auctionwsdl#getExternalCategoriesList", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getExternalCategoriesList(ref string version, out string result, ref string message,
            out ExternalCategories categories, out int count, Login login, ExternalCategoryFilter filter);

        [OperationContract(Action = "urn:auctionwsdl#addSource", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void addSource(ref string version, out string result, ref string message, Login login, Source source);

        [OperationContract(Action = "urn:auctionwsdl#updateSource", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void updateSource(ref string version, out string result, ref string message, Login login, Source source);

        [OperationContract(Action = "urn:auctionwsdl#deleteSource", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void deleteSource(ref string version, out string result, ref string message, Login login, Source source);

        [OperationContract(Action = "urn:auctionwsdl#getSource", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getSource(ref string version, out string result, ref string message, Login login, ref Source source);

        [OperationContract(Action = "urn:auctionwsdl#getSourcesList", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void getSourcesList(ref string version, out string result, ref string message, out ExternalCategories categories, Login login);

        [OperationContract(Action = "urn:auctionwsdl#startImportSession", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void startImportSession(ref string version, out string result, ref string message, Login login, int sellernum);

        [OperationContract(Action = "urn:auctionwsdl#endImportSession", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true)]
        void endImportSession(ref string version, out string result, ref string message, Login login, int sellernum);

        [OperationContract(Action = "urn:auctionwsdl#getOrders", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        getOrdersResponse getOrders(getOrdersRequest request);

        [OperationContract(Action = "urn:auctionwsdl#getTransactions", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        getTransactionsResponse getTransactions(getTransactionsRequest request);

        [OperationContract(Action = "urn:auctionwsdl#cancelTransaction", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        cancelTransactionResponse cancelTransaction(cancelTransactionRequest request);

        [OperationContract(Action = "urn:auctionwsdl#listItemQuantities", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        listItemQuantitiesResponse listItemQuantities(listItemQuantitiesRequest request);
    }
}
