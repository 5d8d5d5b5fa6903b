namespace Draderel.Marketplace.Allegro
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum BadgeProcessStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = "IN_VERIFICATION")]
        IN_VERIFICATION = 0,

        [System.Runtime.Serialization.EnumMember(Value = "WAITING_FOR_PUBLICATION")]
        WAITING_FOR_PUBLICATION = 1,

        [System.Runtime.Serialization.EnumMember(Value = "ACTIVE")]
        ACTIVE = 2,

        [System.Runtime.Serialization.EnumMember(Value = "FINISHED")]
        FINISHED = 3,

        [System.Runtime.Serialization.EnumMember(Value = "DECLINED")]
        DECLINED = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum BadgePublicationTimePolicyType
    {
        [System.Runtime.Serialization.EnumMember(Value = "ALWAYS")]
        ALWAYS = 0,

        [System.Runtime.Serialization.EnumMember(Value = "SINCE")]
        SINCE = 1,

        [System.Runtime.Serialization.EnumMember(Value = "WITHIN")]
        WITHIN = 2,

        [System.Runtime.Serialization.EnumMember(Value = "UNTIL")]
        UNTIL = 3,

        [System.Runtime.Serialization.EnumMember(Value = "NEVER")]
        NEVER = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum CheckoutFormDiscountType
    {
        [System.Runtime.Serialization.EnumMember(Value = "COUPON")]
        COUPON = 0,

        [System.Runtime.Serialization.EnumMember(Value = "BUNDLE")]
        BUNDLE = 1,

        [System.Runtime.Serialization.EnumMember(Value = "MULTIPACK")]
        MULTIPACK = 2,

        [System.Runtime.Serialization.EnumMember(Value = "CROSSMULTIPACK")]
        CROSSMULTIPACK = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum CheckoutFormFulfillmentStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = "NEW")]
        NEW = 0,

        [System.Runtime.Serialization.EnumMember(Value = "PROCESSING")]
        PROCESSING = 1,

        [System.Runtime.Serialization.EnumMember(Value = "READY_FOR_SHIPMENT")]
        READY_FOR_SHIPMENT = 2,

        [System.Runtime.Serialization.EnumMember(Value = "SENT")]
        SENT = 3,

        [System.Runtime.Serialization.EnumMember(Value = "CANCELLED")]
        CANCELLED = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum CheckoutFormPaymentType
    {
        [System.Runtime.Serialization.EnumMember(Value = "CASH_ON_DELIVERY")]
        CASH_ON_DELIVERY = 0,

        [System.Runtime.Serialization.EnumMember(Value = "WIRE_TRANSFER")]
        WIRE_TRANSFER = 1,

        [System.Runtime.Serialization.EnumMember(Value = "ONLINE")]
        ONLINE = 2,

        [System.Runtime.Serialization.EnumMember(Value = "SPLIT_PAYMENT")]
        SPLIT_PAYMENT = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum InitializeRefundReason
    {
        [System.Runtime.Serialization.EnumMember(Value = "REFUND")]
        REFUND = 0,

        [System.Runtime.Serialization.EnumMember(Value = "COMPLAINT")]
        COMPLAINT = 1,

        [System.Runtime.Serialization.EnumMember(Value = "PRODUCT_NOT_AVAILABLE")]
        PRODUCT_NOT_AVAILABLE = 2,

        [System.Runtime.Serialization.EnumMember(Value = "PAID_VALUE_TOO_LOW")]
        PAID_VALUE_TOO_LOW = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ListingResponseFiltersType
    {
        [System.Runtime.Serialization.EnumMember(Value = "MULTI")]
        MULTI = 0,

        [System.Runtime.Serialization.EnumMember(Value = "SINGLE")]
        SINGLE = 1,

        [System.Runtime.Serialization.EnumMember(Value = "NUMERIC")]
        NUMERIC = 2,

        [System.Runtime.Serialization.EnumMember(Value = "NUMERIC_SINGLE")]
        NUMERIC_SINGLE = 3,

        [System.Runtime.Serialization.EnumMember(Value = "TEXT")]
        TEXT = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MessageAuthorRole
    {
        [System.Runtime.Serialization.EnumMember(Value = "BUYER")]
        BUYER = 0,

        [System.Runtime.Serialization.EnumMember(Value = "SELLER")]
        SELLER = 1,

        [System.Runtime.Serialization.EnumMember(Value = "ADMIN")]
        ADMIN = 2,

        [System.Runtime.Serialization.EnumMember(Value = "SYSTEM")]
        SYSTEM = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ModificationPaymentsInvoice
    {
        [System.Runtime.Serialization.EnumMember(Value = "VAT")]
        VAT = 0,

        [System.Runtime.Serialization.EnumMember(Value = "VAT_MARGIN")]
        VAT_MARGIN = 1,

        [System.Runtime.Serialization.EnumMember(Value = "WITHOUT_VAT")]
        WITHOUT_VAT = 2,

        [System.Runtime.Serialization.EnumMember(Value = "NO_INVOICE")]
        NO_INVOICE = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ModificationPublicationDuration
    {
        [System.Runtime.Serialization.EnumMember(Value = "PT72H")]
        PT72H = 0,

        [System.Runtime.Serialization.EnumMember(Value = "PT120H")]
        PT120H = 1,

        [System.Runtime.Serialization.EnumMember(Value = "PT168H")]
        PT168H = 2,

        [System.Runtime.Serialization.EnumMember(Value = "PT240H")]
        PT240H = 3,

        [System.Runtime.Serialization.EnumMember(Value = "PT480H")]
        PT480H = 4,

        [System.Runtime.Serialization.EnumMember(Value = "PT720H")]
        PT720H = 5,

        [System.Runtime.Serialization.EnumMember(Value = "P3D")]
        P3D = 6,

        [System.Runtime.Serialization.EnumMember(Value = "P5D")]
        P5D = 7,

        [System.Runtime.Serialization.EnumMember(Value = "P7D")]
        P7D = 8,

        [System.Runtime.Serialization.EnumMember(Value = "P10D")]
        P10D = 9,

        [System.Runtime.Serialization.EnumMember(Value = "P20D")]
        P20D = 10,

        [System.Runtime.Serialization.EnumMember(Value = "P30D")]
        P30D = 11,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OfferStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = "INACTIVE")]
        INACTIVE = 0,

        [System.Runtime.Serialization.EnumMember(Value = "ACTIVATING")]
        ACTIVATING = 1,

        [System.Runtime.Serialization.EnumMember(Value = "ACTIVE")]
        ACTIVE = 2,

        [System.Runtime.Serialization.EnumMember(Value = "ENDED")]
        ENDED = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OrderEventType
    {
        [System.Runtime.Serialization.EnumMember(Value = "BOUGHT")]
        BOUGHT = 0,

        [System.Runtime.Serialization.EnumMember(Value = "FILLED_IN")]
        FILLED_IN = 1,

        [System.Runtime.Serialization.EnumMember(Value = "READY_FOR_PROCESSING")]
        READY_FOR_PROCESSING = 2,

        [System.Runtime.Serialization.EnumMember(Value = "FULFILLMENT_STATUS_CHANGED")]
        FULFILLMENT_STATUS_CHANGED = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ParametersForPreviewPriceDuration
    {
        [System.Runtime.Serialization.EnumMember(Value = "PT72H")]
        PT72H = 0,

        [System.Runtime.Serialization.EnumMember(Value = "PT120H")]
        PT120H = 1,

        [System.Runtime.Serialization.EnumMember(Value = "PT168H")]
        PT168H = 2,

        [System.Runtime.Serialization.EnumMember(Value = "PT240H")]
        PT240H = 3,

        [System.Runtime.Serialization.EnumMember(Value = "PT336H")]
        PT336H = 4,

        [System.Runtime.Serialization.EnumMember(Value = "PT480H")]
        PT480H = 5,

        [System.Runtime.Serialization.EnumMember(Value = "PT720H")]
        PT720H = 6,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ProcessingStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = "QUEUEING")]
        QUEUEING = 0,

        [System.Runtime.Serialization.EnumMember(Value = "RUNNING")]
        RUNNING = 1,

        [System.Runtime.Serialization.EnumMember(Value = "VALIDATED_AND_RUNNING")]
        VALIDATED_AND_RUNNING = 2,

        [System.Runtime.Serialization.EnumMember(Value = "RUNNING_BUT_WITH_ERRORS")]
        RUNNING_BUT_WITH_ERRORS = 3,

        [System.Runtime.Serialization.EnumMember(Value = "SUCCESSFUL")]
        SUCCESSFUL = 4,

        [System.Runtime.Serialization.EnumMember(Value = "PARTIAL_SUCCESS")]
        PARTIAL_SUCCESS = 5,

        [System.Runtime.Serialization.EnumMember(Value = "ERROR")]
        ERROR = 6,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum PromotionCampaignResponseDtoStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = "REQUESTED")]
        REQUESTED = 0,

        [System.Runtime.Serialization.EnumMember(Value = "SUSPENDED")]
        SUSPENDED = 1,

        [System.Runtime.Serialization.EnumMember(Value = "VERIFICATION")]
        VERIFICATION = 2,

        [System.Runtime.Serialization.EnumMember(Value = "ACCEPTED")]
        ACCEPTED = 3,

        [System.Runtime.Serialization.EnumMember(Value = "ACTIVE")]
        ACTIVE = 4,

        [System.Runtime.Serialization.EnumMember(Value = "FINISHED")]
        FINISHED = 5,

        [System.Runtime.Serialization.EnumMember(Value = "DECLINED")]
        DECLINED = 6,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Publication2EndedBy
    {
        [System.Runtime.Serialization.EnumMember(Value = "USER")]
        USER = 0,

        [System.Runtime.Serialization.EnumMember(Value = "ADMIN")]
        ADMIN = 1,

        [System.Runtime.Serialization.EnumMember(Value = "EXPIRATION")]
        EXPIRATION = 2,

        [System.Runtime.Serialization.EnumMember(Value = "ERROR")]
        ERROR = 3,

        [System.Runtime.Serialization.EnumMember(Value = "UNKNOWN")]
        UNKNOWN = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum PublicationEndedBy
    {
        [System.Runtime.Serialization.EnumMember(Value = "USER")]
        USER = 0,

        [System.Runtime.Serialization.EnumMember(Value = "ADMIN")]
        ADMIN = 1,

        [System.Runtime.Serialization.EnumMember(Value = "EXPIRATION")]
        EXPIRATION = 2,

        [System.Runtime.Serialization.EnumMember(Value = "ERROR")]
        ERROR = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum PublicationTimePolicyType
    {
        [System.Runtime.Serialization.EnumMember(Value = "ALWAYS")]
        ALWAYS = 0,

        [System.Runtime.Serialization.EnumMember(Value = "SINCE")]
        SINCE = 1,

        [System.Runtime.Serialization.EnumMember(Value = "WITHIN")]
        WITHIN = 2,

        [System.Runtime.Serialization.EnumMember(Value = "UNTIL")]
        UNTIL = 3,

        [System.Runtime.Serialization.EnumMember(Value = "NEVER")]
        NEVER = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RefundDetailsReason
    {
        [System.Runtime.Serialization.EnumMember(Value = "REFUND")]
        REFUND = 0,

        [System.Runtime.Serialization.EnumMember(Value = "COMPLAINT")]
        COMPLAINT = 1,

        [System.Runtime.Serialization.EnumMember(Value = "PRODUCT_NOT_AVAILABLE")]
        PRODUCT_NOT_AVAILABLE = 2,

        [System.Runtime.Serialization.EnumMember(Value = "PAID_VALUE_TOO_LOW")]
        PAID_VALUE_TOO_LOW = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RefundDetailsStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = "SUCCESS")]
        SUCCESS = 0,

        [System.Runtime.Serialization.EnumMember(Value = "CANCELED")]
        CANCELED = 1,

        [System.Runtime.Serialization.EnumMember(Value = "PARTIAL")]
        PARTIAL = 2,

        [System.Runtime.Serialization.EnumMember(Value = "IN_PROGRESS")]
        IN_PROGRESS = 3,

        [System.Runtime.Serialization.EnumMember(Value = "VALIDATE_FAILED")]
        VALIDATE_FAILED = 4,

        [System.Runtime.Serialization.EnumMember(Value = "NEW")]
        NEW = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort
    {
        [System.Runtime.Serialization.EnumMember(Value = "sellingMode.price.amount")]
        SellingMode_price_amount_ascending = 0,

        [System.Runtime.Serialization.EnumMember(Value = "-sellingMode.price.amount")]
        SellingMode_price_amount_descending = 1,

        [System.Runtime.Serialization.EnumMember(Value = "stock.sold")]
        Stock_sold_ascending = 2,

        [System.Runtime.Serialization.EnumMember(Value = "-stock.sold")]
        Stock_sold_descending = 3,

        [System.Runtime.Serialization.EnumMember(Value = "stock.available")]
        Stock_available_ascending = 4,

        [System.Runtime.Serialization.EnumMember(Value = "-stock.available")]
        Stock_available_descending = 5,
    }
}
