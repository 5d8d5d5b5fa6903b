namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.cdiscount.com", ConfigurationName="CDiscountAPI.IMarketplaceApiServiceRest")]
    public interface IMarketplaceApiServiceRest
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cdiscount.com/IMarketplaceApiServiceRest/GetOfferProductListPaginatedRe" +
            "st", ReplyAction="http://www.cdiscount.com/IMarketplaceApiServiceRest/GetOfferProductListPaginatedRe" +
            "stResponse")]
        OfferProductListPaginatedMessage GetOfferProductListPaginatedRest(HeaderMessage headerMessage, OfferProductFilterPaginated offerProductfilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cdiscount.com/IMarketplaceApiServiceRest/GetOfferProductListPaginatedRe" +
            "st", ReplyAction="http://www.cdiscount.com/IMarketplaceApiServiceRest/GetOfferProductListPaginatedRe" +
            "stResponse")]
        System.Threading.Tasks.Task<OfferProductListPaginatedMessage> GetOfferProductListPaginatedRestAsync(HeaderMessage headerMessage, OfferProductFilterPaginated offerProductfilter);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Language", Namespace="http://schemas.datacontract.org/2004/07/Cdiscount.Framework.Core.Communica" +
        "tion.Messages")]
    public enum Language : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fr = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        En = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        De = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Es = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Th = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Vi = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotDefined = 999,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferAdvancedSortOrder", Namespace="http://www.cdiscount.com")]
    public enum OfferAdvancedSortOrder : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByPriceAscending = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByPriceDescending = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByStockAscending = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByStockDescending = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductConditionIdAscending = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductConditionIdDescending = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferSortOrder", Namespace="http://www.cdiscount.com")]
    public enum OfferSortOrder : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BySoldQuantityDescending = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByPriceAscending = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByPriceDescending = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByCreationDateDescending = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferStateEnum", Namespace="http://www.cdiscount.com")]
    public enum OfferStateEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WaitingForProductActivation = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archived = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fulfillment = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderStateEnum", Namespace="http://www.cdiscount.com")]
    public enum OrderStateEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CancelledByCustomer = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WaitingForSellerAcceptation = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AcceptedBySeller = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PaymentInProgress = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WaitingForShipmentAcceptation = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Shipped = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RefusedBySeller = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutomaticCancellation = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PaymentRefused = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ShipmentRefusedBySeller = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValidatedFianet = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RefusedNoShipment = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AvailableOnStore = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonPickedUpByCustomer = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PickedUp = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceCanceled = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PendingShipmentForAssociatedProduct = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedWaitingForTreatment = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedWaitingForProof = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedRepeatedLitigationSuspicion = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedFraudSuspicion = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedConfirmed = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FinishedGenerixUpdate = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedRepeatedLitigationSuspicionConfirmation = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedFraudSuspicionConfirmation = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CegidDown = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedAutomaticCds = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BeingCancelled = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BeingModified = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestGoingToGnx = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartialInGnx = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BeingValidatedFianet = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedMarketplaceService = 33,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderStatusType", Namespace="http://www.cdiscount.com")]
    public enum OrderStatusType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonValidated = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoPaymentAttempt = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancelled = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Validated = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Waiting = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderTypeEnum", Namespace="http://www.cdiscount.com")]
    public enum OrderTypeEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IsFulfillment = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MKPFBC = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTFBC = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParcelActionTypes", Namespace="http://www.cdiscount.com")]
    [System.FlagsAttribute()]
    public enum ParcelActionTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AskingForInvestigation = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AskingForDeliveryCertification = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParcelStatus", Namespace="http://www.cdiscount.com")]
    public enum ParcelStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Delivered = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Not Delivered - Back Transporter")]
        NotDeliveredBackTransporter = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Not Delivered - Lost Or Broken")]
        NotDeliveredLostOrBroken = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Committed The Transporter")]
        CommittedTheTransporter = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="On Going Delivery")]
        OnGoingDelivery = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="In Point Relay")]
        InPointRelay = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Other = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Prepared = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PriceAlignmentAction", Namespace="http://www.cdiscount.com")]
    public enum PriceAlignmentAction : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Empty = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Align = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DontAlign = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductConditionEnum", Namespace="http://www.cdiscount.com")]
    public enum ProductConditionEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LikeNew = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VeryGoodState = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GoodState = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AverageState = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Refurbished = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductMatchingStatusEnum", Namespace="http://www.cdiscount.com")]
    public enum ProductMatchingStatusEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pending = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ok = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ko = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductPackagingUnit", Namespace="http://www.cdiscount.com")]
    public enum ProductPackagingUnit : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Liter = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Kilogram = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SquareMeter = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CubicMeter = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RefundMotive", Namespace="http://www.cdiscount.com")]
    public enum RefundMotive : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VendorRejection = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientCancellation = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VendorRejectionAndClientCancellation = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientClaim = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VendorInitiatedRefund = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientRetraction = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoClientWithDrawal = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductStockUnavailable = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SupplyModeType", Namespace="http://schemas.datacontract.org/2004/07/Cdiscount.Service.Marketplace.AP" +
        "I.External.Contract.Data.Offer.Enum")]
    public enum SupplyModeType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mkp = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fbc = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ttd = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SupplyOrderStatusType", Namespace="http://www.cdiscount.com")]
    public enum SupplyOrderStatusType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Registered = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AppointmentScheduled = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SupplyingInProgress = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SupplyingDone = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rejected = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Validated = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancelled = 6,
    }
}
