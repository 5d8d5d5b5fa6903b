namespace Draderel.Marketplace.CDiscountAPI
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MarketplaceApiServiceRestClient : System.ServiceModel.ClientBase<IMarketplaceApiServiceRest>, IMarketplaceApiServiceRest
    {
public MarketplaceApiServiceRestClient() {
}
public MarketplaceApiServiceRestClient(string endpointConfigurationName)
        : base(endpointConfigurationName) {
}
public MarketplaceApiServiceRestClient(string endpointConfigurationName, string remoteAddress)
        : base(endpointConfigurationName, remoteAddress) {
}
public MarketplaceApiServiceRestClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
        : base(endpointConfigurationName, remoteAddress) {
}
public MarketplaceApiServiceRestClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
        : base(binding, remoteAddress) {
}
public OfferProductListPaginatedMessage GetOfferProductListPaginatedRest(HeaderMessage headerMessage, OfferProductFilterPaginated offerProductfilter) {
    return base.Channel.GetOfferProductListPaginatedRest(headerMessage, offerProductfilter);
}
public System.Threading.Tasks.Task<OfferProductListPaginatedMessage> GetOfferProductListPaginatedRestAsync(HeaderMessage headerMessage, OfferProductFilterPaginated offerProductfilter) {
    return base.Channel.GetOfferProductListPaginatedRestAsync(headerMessage, offerProductfilter);
}
    }
}
