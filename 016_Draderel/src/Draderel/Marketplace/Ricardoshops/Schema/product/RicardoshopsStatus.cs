/*
 * Three states numbered 0 to 2 by declaration order, so the default value is ACTIVE.
 */
namespace Draderel.Marketplace.Ricardoshops.Schema.product
{
    public enum RicardoshopsStatus
    {

        ACTIVE,

        INACTIVE,

        DELETE,
    }
}
