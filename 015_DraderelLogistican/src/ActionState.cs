/*
 * Two small enums: a three-way action outcome and three paper sizes.
 */
namespace Draderel.Logistican
{
    public enum ActionState
    {
        Wait,
        Success,
        Fail
    }

    public enum PageSize
    {
        A4,
        A5,
        A6
    }
}
