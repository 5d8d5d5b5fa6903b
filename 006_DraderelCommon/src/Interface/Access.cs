/*
 * Holds a licence key and a dictionary of Var values keyed by name; the dictionary starts empty.
 */
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
    public class Access
    {
        public string LicenceKey { get; set; }

        public Dictionary<string, Var> Variables { get; }

        public Access()
        {
            Variables = new Dictionary<string, Var>();
        }
    }
}
