// Stand-in for the commercetools .NET SDK, namespace commercetools.Products (see Common.cs).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using commercetools.Common;
using commercetools.CustomFields;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace commercetools.Products
{
    public class Product
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public int Version { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? LastModifiedAt { get; set; }
        public Reference ProductType { get; set; }
        public Reference TaxCategory { get; set; }
        public Reference State { get; set; }
        public ProductCatalogData MasterData { get; set; }
    }

    public class ProductCatalogData
    {
        public bool Published { get; set; }
        public ProductData Current { get; set; }
        public ProductData Staged { get; set; }
        public bool HasStagedChanges { get; set; }
    }

    public class ProductData
    {
        public LocalizedString Name { get; set; }
        public List<Reference> Categories { get; set; }
        public LocalizedString Description { get; set; }
        public LocalizedString Slug { get; set; }
        public LocalizedString MetaTitle { get; set; }
        public LocalizedString MetaDescription { get; set; }
        public ProductVariant MasterVariant { get; set; }
        public List<ProductVariant> Variants { get; set; }
    }

    public class ProductVariant
    {
        public int Id { get; set; }
        public string Sku { get; set; }
        public string Key { get; set; }
        public List<Price> Prices { get; set; }
        public Price Price { get; set; }
        public List<Attribute> Attributes { get; set; }
        public List<Image> Images { get; set; }
    }

    public class Attribute
    {
        public string Name { get; set; }
        /// <summary>The value as the platform holds it: a text, number, object (localized text, enum value) or list.</summary>
        public object Value { get; set; }

        public Attribute()
        {
        }

        /// <summary>Reads name and value from data (an object with name and value, or a JSON object).</summary>
        public Attribute(object data)
        {
            if (data == null) return;
            if (data is IDictionary<string, object> values)
            {
                Name = values.TryGetValue("name", out object name) ? name as string : null;
                Value = values.TryGetValue("value", out object value) ? value : null;
            }
            else
            {
                var o = Data.ToObject(data);
                Name = (string)o?["name"];
                Value = o?["value"];
            }
        }
    }

    public class Price
    {
        public string Id { get; set; }
        public Money Value { get; set; }
        public string Country { get; set; }
        public Reference CustomerGroup { get; set; }
        public Reference Channel { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidUntil { get; set; }
        public CustomFields.CustomFields Custom { get; set; }
        public DiscountedPrice Discounted { get; set; }
    }

    /// <summary>The price a product discount gives, with the discount that gave it.</summary>
    public class DiscountedPrice
    {
        public Money Value { get; set; }
        public Reference Discount { get; set; }
    }

    public class PriceDraft
    {
        public Money Value { get; set; }
        public string Country { get; set; }
        public ResourceIdentifier CustomerGroup { get; set; }
        public ResourceIdentifier Channel { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidUntil { get; set; }
        public CustomFieldsDraft Custom { get; set; }

        public PriceDraft(Money value)
        {
            Value = value;
        }
    }

    public class ImageDimensions
    {
        [JsonProperty("w")]
        public int W { get; set; }
        [JsonProperty("h")]
        public int H { get; set; }

        public ImageDimensions()
        {
        }

        public ImageDimensions(int w, int h)
        {
            W = w;
            H = h;
        }
    }

    public class Image
    {
        public string Url { get; set; }
        public ImageDimensions Dimensions { get; set; }
        public string Label { get; set; }

        public Image()
        {
        }

        public Image(string url, ImageDimensions dimensions)
        {
            Url = url;
            Dimensions = dimensions;
        }
    }

    public class ProductVariantDraft
    {
        public string Sku { get; set; }
        public string Key { get; set; }
        public List<PriceDraft> Prices { get; set; }
        public List<Attribute> Attributes { get; set; }
        public List<Image> Images { get; set; }
    }

    public class ProductDraft
    {
        public string Key { get; set; }
        public ResourceIdentifier ProductType { get; set; }
        public LocalizedString Name { get; set; }
        public LocalizedString Slug { get; set; }
        public LocalizedString Description { get; set; }
        public Reference TaxCategory { get; set; }
        public List<ResourceIdentifier> Categories { get; set; }
        public ProductVariantDraft MasterVariant { get; set; }
        public List<ProductVariantDraft> Variants { get; set; }
        public bool? Publish { get; set; }

        public ProductDraft(LocalizedString name, ResourceIdentifier productType, LocalizedString slug)
        {
            Name = name;
            ProductType = productType;
            Slug = slug;
        }
    }

    public class ProductQueryResult : PagedQueryResult<Product>
    {
    }

    /// <summary>The products endpoint.</summary>
    public class ProductManager
    {
        private const string ENDPOINT_PREFIX = "/products";
        private readonly Client _client;

        public ProductManager(Client client)
        {
            _client = client;
        }

        /// <summary>
        /// A null, empty or blank id is not checked in this stub. It only produces a request to the
        /// products path, whereas the real SDK throws ArgumentException for such an id.
        /// </summary>
        public Task<Response<Product>> GetProductByIdAsync(string productId)
            => _client.GetAsync<Product>(ENDPOINT_PREFIX + "/" + productId);

        public Task<Response<Product>> GetProductByKeyAsync(string key)
            => _client.GetAsync<Product>(ENDPOINT_PREFIX + "/key=" + Uri.EscapeDataString(key));

        public Task<Response<ProductQueryResult>> QueryProductsAsync(string where = null, string sort = null, int limit = -1, int offset = -1)
            => _client.GetAsync<ProductQueryResult>(ENDPOINT_PREFIX, Client.QueryValues(where, sort, limit, offset));

        public Task<Response<Product>> CreateProductAsync(ProductDraft productDraft)
            => _client.PostAsync<Product>(ENDPOINT_PREFIX, productDraft);

        public Task<Response<Product>> UpdateProductAsync(Product product, UpdateAction action)
            => UpdateProductAsync(product, new List<UpdateAction> { action });

        public Task<Response<Product>> UpdateProductAsync(Product product, List<UpdateAction> actions)
            => _client.PostAsync<Product>(ENDPOINT_PREFIX + "/" + product.Id, new UpdateRequest { Version = product.Version, Actions = actions });
    }

    public static class ProductManagerExtensions
    {
        public static ProductManager Products(this Client client) => new ProductManager(client);
    }
}

namespace commercetools.Products.UpdateActions
{
    public class ChangeNameAction : UpdateAction
    {
        public LocalizedString Name { get; set; }
        public bool? Staged { get; set; }

        public ChangeNameAction(LocalizedString name)
        {
            Action = "changeName";
            Name = name;
        }
    }

    public class ChangeSlugAction : UpdateAction
    {
        public LocalizedString Slug { get; set; }
        public bool? Staged { get; set; }

        public ChangeSlugAction(LocalizedString slug)
        {
            Action = "changeSlug";
            Slug = slug;
        }
    }

    public class SetDescriptionAction : UpdateAction
    {
        public LocalizedString Description { get; set; }
        public bool? Staged { get; set; }

        public SetDescriptionAction(LocalizedString description)
        {
            Action = "setDescription";
            Description = description;
        }
    }

    public class ChangePriceAction : UpdateAction
    {
        public string PriceId { get; set; }
        public PriceDraft Price { get; set; }
        public bool? Staged { get; set; }

        public ChangePriceAction(string priceId, PriceDraft price)
        {
            Action = "changePrice";
            PriceId = priceId;
            Price = price;
        }
    }

    public class SetSkuAction : UpdateAction
    {
        public int VariantId { get; set; }
        public string Sku { get; set; }
        public bool? Staged { get; set; }

        public SetSkuAction(int variantId)
        {
            Action = "setSku";
            VariantId = variantId;
        }
    }

    public class SetAttributeAction : UpdateAction
    {
        public int? VariantId { get; set; }
        public string Sku { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }
        public bool? Staged { get; set; }

        /// <summary>Names the variant by id or by sku; no value unsets the attribute.</summary>
        public SetAttributeAction(string name, int? variantId = null, string sku = null)
        {
            Action = "setAttribute";
            Name = name;
            VariantId = variantId;
            Sku = sku;
        }
    }

    public class SetAttributeInAllVariantsAction : UpdateAction
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public bool? Staged { get; set; }

        public SetAttributeInAllVariantsAction(string name)
        {
            Action = "setAttributeInAllVariants";
            Name = name;
        }
    }

    public class AddExternalImageAction : UpdateAction
    {
        public int? VariantId { get; set; }
        public string Sku { get; set; }
        public Image Image { get; set; }
        public bool? Staged { get; set; }

        public AddExternalImageAction(Image image, int? variantId = null, string sku = null)
        {
            Action = "addExternalImage";
            Image = image;
            VariantId = variantId;
            Sku = sku;
        }
    }

    public class RemoveImageAction : UpdateAction
    {
        public int? VariantId { get; set; }
        public string Sku { get; set; }
        public string ImageUrl { get; set; }
        public bool? Staged { get; set; }

        public RemoveImageAction(string imageUrl, int? variantId = null, string sku = null)
        {
            Action = "removeImage";
            ImageUrl = imageUrl;
            VariantId = variantId;
            Sku = sku;
        }
    }

    public class MoveImageToPositionAction : UpdateAction
    {
        public int? VariantId { get; set; }
        public string Sku { get; set; }
        public string ImageUrl { get; set; }
        public int Position { get; set; }
        public bool? Staged { get; set; }

        public MoveImageToPositionAction(string imageUrl, int position, int? variantId = null, string sku = null)
        {
            Action = "moveImageToPosition";
            ImageUrl = imageUrl;
            Position = position;
            VariantId = variantId;
            Sku = sku;
        }
    }
}
