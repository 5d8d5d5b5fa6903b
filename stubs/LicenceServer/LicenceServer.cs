// Stand-in for the licence server itself, which is not here. It knows no licence key and hands out no
// trial or startup licence: every key is refused as a server refuses an unknown key.
using System;
using System.Collections.Generic;

namespace Draderel.Licence
{
    internal static class LicenceServer
    {
        /// <summary>
        /// The answer to a key: the request is answered (success), the key is not active. (An answer
        /// without success reads to the product as a server fault, which it bridges for a while.)
        /// </summary>
        internal static Dictionary<string, string> Validate(string licenceKey)
        {
            return new Dictionary<string, string>
            {
                ["success"] = "true",
                ["active"] = "false",
                ["state"] = string.Empty,
                ["inactivereason"] = string.IsNullOrWhiteSpace(licenceKey)
                    ? "No licence key was given."
                    : "The licence key is not known to the licence server."
            };
        }

        internal static List<string> Register(string licenceType, string eMail)
        {
            throw new InvalidOperationException($"The licence server hands out no {licenceType} licence (requested for {eMail}).");
        }
    }
}
