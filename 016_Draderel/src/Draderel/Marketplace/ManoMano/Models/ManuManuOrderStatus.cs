using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Draderel.Marketplace.ManoMano.Models
{
    /// <summary>
    /// Order states numbered 0 to 6, so an unset field holds NotSet.
    /// </summary>
    public enum ManuManuOrderStatus
    {
        NotSet,
        Pending,
        Rejected,
        Preperation,
        Shipped,
        Refunded,
        Refunding
    }
}
