/*
 * Value origins: Wawi, Attribut, Filter, User or Final; Wawi is 0.
 */
namespace Draderel.Common.Interface
{
    public enum ValueSource
    {
        Wawi,
        Attribut,
        Filter,
        User,
        Final
    }
}
