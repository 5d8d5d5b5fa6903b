/*
 * A choice among Id, Name or Both; Id is 0 and therefore the default.
 */
namespace Draderel.Common.Interface
{
    public enum Info
    {
        Id,
        Name,
        Both
    }
}
