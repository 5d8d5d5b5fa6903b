// Stand-in for the commercetools .NET SDK: namespaces commercetools.ProductTypes, Orders, Carts, Inventory, Customers,
// Project, States, TaxCategories, Types, CustomFields (see Common.cs). Only what 016's Pelriro connector uses.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using commercetools.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace commercetools.CustomFields
{
    /// <summary>Custom fields of a resource: the type that defines them and their values.</summary>
    public class CustomFields
    {
        public Reference Type { get; set; }
        public JObject Fields { get; set; }

        public CustomFields()
        {
        }

        /// <summary>Reads type (typeId/id) and fields from data.</summary>
        public CustomFields(object data)
        {
            var o = Data.ToObject(data);
            if (o == null) return;
            if (o["type"] is JObject t)
                Type = new Reference { ReferenceType = Data.ParseReferenceType((string)t["typeId"]), Id = (string)t["id"] };
            Fields = o["fields"] as JObject;
        }
    }

    public class CustomFieldsDraft
    {
        public ResourceIdentifier Type { get; set; }
        public JObject Fields { get; set; }

        public CustomFieldsDraft(ResourceIdentifier type)
        {
            Type = type;
        }
    }
}

namespace commercetools.ProductTypes
{
    public class ProductType
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<AttributeDefinition> Attributes { get; set; }
    }

    public enum AttributeConstraint
    {
        None,
        Unique,
        CombinationUnique,
        SameForAll
    }

    public enum TextInputHint
    {
        SingleLine,
        MultiLine
    }

    public class AttributeDefinition
    {
        public AttributeType Type { get; set; }
        public string Name { get; set; }
        public LocalizedString Label { get; set; }
        public bool? IsRequired { get; set; }
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AttributeConstraint AttributeConstraint { get; set; }
        public LocalizedString InputTip { get; set; }
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TextInputHint InputHint { get; set; }
        public bool IsSearchable { get; set; }
    }

    /// <summary>The type of an attribute; the platform names it in "name".</summary>
    [JsonConverter(typeof(AttributeTypeConverter))]
    public abstract class AttributeType
    {
        public string Name { get; set; }
    }

    public class BooleanType : AttributeType { }
    public class TextType : AttributeType { }
    public class LocalizableTextType : AttributeType { }
    public class NumberType : AttributeType { }
    public class MoneyType : AttributeType { }
    public class DateType : AttributeType { }
    public class TimeType : AttributeType { }
    public class DateTimeType : AttributeType { }
    public class ReferenceAttributeType : AttributeType { public string ReferenceTypeId { get; set; } }
    public class NestedType : AttributeType { }

    public class EnumType : AttributeType
    {
        public List<PlainEnumValue> Values { get; set; } = new List<PlainEnumValue>();
    }

    public class LocalizableEnumType : AttributeType
    {
        public List<LocalizedEnumValue> Values { get; set; } = new List<LocalizedEnumValue>();
    }

    public class SetType : AttributeType
    {
        public AttributeType ElementType { get; set; }
    }

    internal class AttributeTypeConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(System.Type objectType) => typeof(AttributeType).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            if (token.Type != JTokenType.Object) return null;
            var o = (JObject)token;
            AttributeType type;
            switch ((string)o["name"])
            {
                case "boolean": type = new BooleanType(); break;
                case "text": type = new TextType(); break;
                case "ltext": type = new LocalizableTextType(); break;
                case "number": type = new NumberType(); break;
                case "money": type = new MoneyType(); break;
                case "date": type = new DateType(); break;
                case "time": type = new TimeType(); break;
                case "datetime": type = new DateTimeType(); break;
                case "reference": type = new ReferenceAttributeType { ReferenceTypeId = (string)o["referenceTypeId"] }; break;
                case "nested": type = new NestedType(); break;
                case "enum": type = new EnumType { Values = o["values"]?.ToObject<List<PlainEnumValue>>(serializer) ?? new List<PlainEnumValue>() }; break;
                case "lenum": type = new LocalizableEnumType { Values = o["values"]?.ToObject<List<LocalizedEnumValue>>(serializer) ?? new List<LocalizedEnumValue>() }; break;
                case "set": type = new SetType { ElementType = o["elementType"]?.ToObject<AttributeType>(serializer) }; break;
                default: type = new TextType(); break;
            }
            type.Name = (string)o["name"];
            return type;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }

    public class PlainEnumValue
    {
        public string Key { get; set; }
        public string Label { get; set; }

        public PlainEnumValue()
        {
        }

        /// <summary>Reads key and label from data (a JSON object or an object with key and label).</summary>
        public PlainEnumValue(object data)
        {
            var o = Data.ToObject(data);
            if (o == null) throw new ArgumentException("no enum value object", nameof(data));
            Key = (string)o["key"];
            Label = (string)o["label"];
        }
    }

    public class LocalizedEnumValue
    {
        public string Key { get; set; }
        public LocalizedString Label { get; set; }
    }

    public class ProductTypeQueryResult : PagedQueryResult<ProductType>
    {
    }

    public class ProductTypeManager
    {
        private const string ENDPOINT_PREFIX = "/product-types";
        private readonly Client _client;

        public ProductTypeManager(Client client)
        {
            _client = client;
        }

        public Task<Response<ProductType>> GetProductTypeByIdAsync(string productTypeId)
            => _client.GetAsync<ProductType>(ENDPOINT_PREFIX + "/" + productTypeId);

        public Task<Response<ProductTypeQueryResult>> QueryProductTypesAsync(string where = null, string sort = null, int limit = -1, int offset = -1)
            => _client.GetAsync<ProductTypeQueryResult>(ENDPOINT_PREFIX, Client.QueryValues(where, sort, limit, offset));
    }

    public static class ProductTypeManagerExtensions
    {
        public static ProductTypeManager ProductTypes(this Client client) => new ProductTypeManager(client);
    }
}

namespace commercetools.Carts
{
    public class LineItem
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public LocalizedString Name { get; set; }
        public Products.ProductVariant Variant { get; set; }
        public Products.Price Price { get; set; }
        public Money TotalPrice { get; set; }
        public int? Quantity { get; set; }
        public List<Orders.ItemState> State { get; set; }
        public Reference TaxCategory { get; set; }
    }
}

namespace commercetools.Orders
{
    using commercetools.Carts;

    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum OrderState
    {
        Open,
        Confirmed,
        Complete,
        Cancelled
    }

    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ShipmentState
    {
        Shipped,
        Ready,
        Pending,
        Delayed,
        Partial,
        Backorder,
        Returned
    }

    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum PaymentState
    {
        BalanceDue,
        Failed,
        Pending,
        CreditOwed,
        Paid
    }

    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ReturnShipmentState
    {
        Advised,
        Returned,
        BackInStock,
        Unusable
    }

    public class ItemState
    {
        public int? Quantity { get; set; }
        public Reference State { get; set; }
    }

    public class ShippingInfo
    {
        public string ShippingMethodName { get; set; }
        public Money Price { get; set; }
        public List<Delivery> Deliveries { get; set; }
    }

    public class Delivery
    {
        public string Id { get; set; }
        public DateTime? CreatedAt { get; set; }
        public List<DeliveryItem> Items { get; set; }
        public List<Parcel> Parcels { get; set; }
    }

    public class DeliveryItem
    {
        public string Id { get; set; }
        public int Quantity { get; set; }

        public DeliveryItem()
        {
        }

        public DeliveryItem(string id, int quantity)
        {
            Id = id;
            Quantity = quantity;
        }
    }

    public class TrackingData
    {
        public string TrackingId { get; set; }
        public string Carrier { get; set; }
        public string Provider { get; set; }
        public string ProviderTransaction { get; set; }
        public bool? IsReturn { get; set; }
    }

    public class ParcelMeasurements
    {
        public int? HeightInMillimeter { get; set; }
        public int? LengthInMillimeter { get; set; }
        public int? WidthInMillimeter { get; set; }
        public int? WeightInGram { get; set; }
    }

    public class Parcel
    {
        public string Id { get; set; }
        public TrackingData TrackingData { get; set; }
        public ParcelMeasurements Measurements { get; set; }
    }

    public class ParcelDraft
    {
        public ParcelMeasurements Measurements { get; set; }
        public TrackingData TrackingData { get; set; }
    }

    public class ReturnItemDraft
    {
        public int Quantity { get; set; }
        public string LineItemId { get; set; }
        public string Comment { get; set; }
        public ReturnShipmentState ShipmentState { get; set; }

        public ReturnItemDraft(int quantity, string lineItemId, ReturnShipmentState shipmentState)
        {
            Quantity = quantity;
            LineItemId = lineItemId;
            ShipmentState = shipmentState;
        }
    }

    public class Order
    {
        public string Id { get; set; }
        public int Version { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime LastModifiedAt { get; set; }
        public string OrderNumber { get; set; }
        public string CustomerId { get; set; }
        public string CustomerEmail { get; set; }
        public List<LineItem> LineItems { get; set; }
        public Money TotalPrice { get; set; }
        public Address ShippingAddress { get; set; }
        public Address BillingAddress { get; set; }
        public OrderState OrderState { get; set; }
        public ShipmentState? ShipmentState { get; set; }
        public PaymentState? PaymentState { get; set; }
        public ShippingInfo ShippingInfo { get; set; }
        public Reference State { get; set; }
        public CustomFields.CustomFields Custom { get; set; }
    }

    public class OrderQueryResult : PagedQueryResult<Order>
    {
    }

    public class OrderManager
    {
        private const string ENDPOINT_PREFIX = "/orders";
        private readonly Client _client;

        public OrderManager(Client client)
        {
            _client = client;
        }

        /// <summary>
        /// A null, empty or blank id is not checked in this stub. It only produces a request to the
        /// orders path, whereas the real SDK throws ArgumentException for such an id.
        /// </summary>
        public Task<Response<Order>> GetOrderByIdAsync(string orderId)
            => _client.GetAsync<Order>(ENDPOINT_PREFIX + "/" + orderId);

        public Task<Response<OrderQueryResult>> QueryOrdersAsync(string where = null, string sort = null, int limit = -1, int offset = -1)
            => _client.GetAsync<OrderQueryResult>(ENDPOINT_PREFIX, Client.QueryValues(where, sort, limit, offset));

        public Task<Response<Order>> UpdateOrderAsync(Order order, UpdateAction action)
            => UpdateOrderAsync(order, new List<UpdateAction> { action });

        public Task<Response<Order>> UpdateOrderAsync(Order order, List<UpdateAction> actions)
            => _client.PostAsync<Order>(ENDPOINT_PREFIX + "/" + order.Id, new UpdateRequest { Version = order.Version, Actions = actions });
    }

    public static class OrderManagerExtensions
    {
        public static OrderManager Orders(this Client client) => new OrderManager(client);
    }
}

namespace commercetools.Orders.UpdateActions
{
    public class ChangeOrderStateAction : UpdateAction
    {
        public OrderState OrderState { get; set; }

        public ChangeOrderStateAction(OrderState orderState)
        {
            Action = "changeOrderState";
            OrderState = orderState;
        }
    }

    public class ChangeShipmentStateAction : UpdateAction
    {
        public ShipmentState ShipmentState { get; set; }

        public ChangeShipmentStateAction(ShipmentState shipmentState)
        {
            Action = "changeShipmentState";
            ShipmentState = shipmentState;
        }
    }

    public class TransitionLineItemStateAction : UpdateAction
    {
        public string LineItemId { get; set; }
        public int Quantity { get; set; }
        public ResourceIdentifier FromState { get; set; }
        public ResourceIdentifier ToState { get; set; }
        public DateTime? ActualTransitionDate { get; set; }

        public TransitionLineItemStateAction(string lineItemId, int quantity, ResourceIdentifier fromState, ResourceIdentifier toState)
        {
            Action = "transitionLineItemState";
            LineItemId = lineItemId;
            Quantity = quantity;
            FromState = fromState;
            ToState = toState;
        }
    }

    public class AddDeliveryAction : UpdateAction
    {
        public List<DeliveryItem> Items { get; set; }
        public List<Parcel> Parcels { get; set; }

        public AddDeliveryAction(List<DeliveryItem> items)
        {
            Action = "addDelivery";
            Items = items;
        }
    }

    public class AddReturnInfoAction : UpdateAction
    {
        public List<ReturnItemDraft> Items { get; set; }
        public string ReturnTrackingId { get; set; }
        public DateTime? ReturnDate { get; set; }

        public AddReturnInfoAction(List<ReturnItemDraft> items)
        {
            Action = "addReturnInfo";
            Items = items;
        }
    }
}

namespace commercetools.Inventory
{
    public class InventoryEntry
    {
        public string Id { get; set; }
        public int Version { get; set; }
        public string Sku { get; set; }
        public Reference SupplyChannel { get; set; }
        public int QuantityOnStock { get; set; }
        public int AvailableQuantity { get; set; }
        public int? RestockableInDays { get; set; }
        public DateTime? ExpectedDelivery { get; set; }
        public CustomFields.CustomFields Custom { get; set; }
    }

    public class InventoryEntryDraft
    {
        public string Sku { get; set; }
        public int QuantityOnStock { get; set; }
        public int? RestockableInDays { get; set; }
        public DateTime? ExpectedDelivery { get; set; }
        public ResourceIdentifier SupplyChannel { get; set; }
        public CustomFields.CustomFields Custom { get; set; }

        public InventoryEntryDraft(string sku)
        {
            Sku = sku;
        }
    }

    public class InventoryEntryQueryResult : PagedQueryResult<InventoryEntry>
    {
    }

    public class InventoryManager
    {
        private const string ENDPOINT_PREFIX = "/inventory";
        private readonly Client _client;

        public InventoryManager(Client client)
        {
            _client = client;
        }

        public Task<Response<InventoryEntry>> GetInventoryEntryByIdAsync(string inventoryEntryId)
            => _client.GetAsync<InventoryEntry>(ENDPOINT_PREFIX + "/" + inventoryEntryId);

        public Task<Response<InventoryEntryQueryResult>> QueryInventoryAsync(string where = null, string sort = null, int limit = -1, int offset = -1)
            => _client.GetAsync<InventoryEntryQueryResult>(ENDPOINT_PREFIX, Client.QueryValues(where, sort, limit, offset));

        public Task<Response<InventoryEntry>> CreateInventoryEntryAsync(InventoryEntryDraft inventoryEntryDraft)
            => _client.PostAsync<InventoryEntry>(ENDPOINT_PREFIX, inventoryEntryDraft);

        public Task<Response<InventoryEntry>> UpdateInventoryEntryAsync(InventoryEntry inventoryEntry, UpdateAction action)
            => UpdateInventoryEntryAsync(inventoryEntry, new List<UpdateAction> { action });

        public Task<Response<InventoryEntry>> UpdateInventoryEntryAsync(InventoryEntry inventoryEntry, List<UpdateAction> actions)
            => _client.PostAsync<InventoryEntry>(ENDPOINT_PREFIX + "/" + inventoryEntry.Id, new UpdateRequest { Version = inventoryEntry.Version, Actions = actions });
    }

    public static class InventoryManagerExtensions
    {
        public static InventoryManager Inventories(this Client client) => new InventoryManager(client);
    }
}

namespace commercetools.Inventory.UpdateActions
{
    public class ChangeQuantityAction : UpdateAction
    {
        public int Quantity { get; set; }

        public ChangeQuantityAction(int quantity)
        {
            Action = "changeQuantity";
            Quantity = quantity;
        }
    }
}

namespace commercetools.Customers
{
    public class Customer
    {
        public string Id { get; set; }
        public int Version { get; set; }
        public string CustomerNumber { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string VatId { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public List<Address> Addresses { get; set; }
    }

    public class CustomerManager
    {
        private const string ENDPOINT_PREFIX = "/customers";
        private readonly Client _client;

        public CustomerManager(Client client)
        {
            _client = client;
        }

        public Task<Response<Customer>> GetCustomerByIdAsync(string customerId)
            => _client.GetAsync<Customer>(ENDPOINT_PREFIX + "/" + customerId);
    }

    public static class CustomerManagerExtensions
    {
        public static CustomerManager Customers(this Client client) => new CustomerManager(client);
    }
}

namespace commercetools.Project
{
    public class Project
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public List<string> Countries { get; set; }
        public List<string> Currencies { get; set; }
        public List<string> Languages { get; set; }
        public int Version { get; set; }
    }

    public class ProjectManager
    {
        private readonly Client _client;

        public ProjectManager(Client client)
        {
            _client = client;
        }

        public Task<Response<Project>> GetProjectAsync()
            => _client.GetAsync<Project>(string.Empty);
    }

    public static class ProjectManagerExtensions
    {
        public static ProjectManager Project(this Client client) => new ProjectManager(client);
    }
}

namespace commercetools.States
{
    public class State
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public int Version { get; set; }
        public string Type { get; set; }
        public LocalizedString Name { get; set; }
        public bool Initial { get; set; }
    }

    public class StateQueryResult : PagedQueryResult<State>
    {
    }

    public class StateManager
    {
        private const string ENDPOINT_PREFIX = "/states";
        private readonly Client _client;

        public StateManager(Client client)
        {
            _client = client;
        }

        public Task<Response<StateQueryResult>> QueryStatesAsync(string where = null, string sort = null, int limit = -1, int offset = -1)
            => _client.GetAsync<StateQueryResult>(ENDPOINT_PREFIX, Client.QueryValues(where, sort, limit, offset));
    }

    public static class StateManagerExtensions
    {
        public static StateManager States(this Client client) => new StateManager(client);
    }
}

namespace commercetools.TaxCategories
{
    public class TaxCategory
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<TaxRate> Rates { get; set; }
    }

    public class TaxRate
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public bool IncludedInPrice { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
    }

    public class TaxCategoryQueryResult : PagedQueryResult<TaxCategory>
    {
    }

    public class TaxCategoryManager
    {
        private const string ENDPOINT_PREFIX = "/tax-categories";
        private readonly Client _client;

        public TaxCategoryManager(Client client)
        {
            _client = client;
        }

        public Task<Response<TaxCategoryQueryResult>> QueryTaxCategoriesAsync(string where = null, string sort = null, int limit = -1, int offset = -1)
            => _client.GetAsync<TaxCategoryQueryResult>(ENDPOINT_PREFIX, Client.QueryValues(where, sort, limit, offset));
    }

    public static class TaxCategoryManagerExtensions
    {
        public static TaxCategoryManager TaxCategories(this Client client) => new TaxCategoryManager(client);
    }
}

namespace commercetools.Types
{
    public class Type
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public int Version { get; set; }
        public LocalizedString Name { get; set; }
        public List<string> ResourceTypeIds { get; set; }
    }

    public class TypeQueryResult : PagedQueryResult<Type>
    {
    }

    public class TypeManager
    {
        private const string ENDPOINT_PREFIX = "/types";
        private readonly Client _client;

        public TypeManager(Client client)
        {
            _client = client;
        }

        public Task<Response<TypeQueryResult>> QueryTypesAsync(string where = null, string sort = null, int limit = -1, int offset = -1)
            => _client.GetAsync<TypeQueryResult>(ENDPOINT_PREFIX, Client.QueryValues(where, sort, limit, offset));
    }

    public static class TypeManagerExtensions
    {
        public static TypeManager Types(this Client client) => new TypeManager(client);
    }
}
