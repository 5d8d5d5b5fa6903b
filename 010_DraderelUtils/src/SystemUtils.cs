/*
 * Defines a stateless class whose only member is a public parameterless constructor.
 */
using Microsoft.Win32;
using System.Security.Principal;

namespace Draderel.Utils
{
    public class SystemUtils
    {
        public SystemUtils()
        {
        }
    }
}
