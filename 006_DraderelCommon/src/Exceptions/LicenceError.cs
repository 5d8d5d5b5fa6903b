/*
 * Licence error kinds; NotValid is the only member and has the value 0.
 */
namespace Draderel.Common.Exceptions
{
    public enum LicenceError
    {
        NotValid
    }
}
