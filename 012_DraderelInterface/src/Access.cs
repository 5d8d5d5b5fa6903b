/*
 * Carries a licence key together with a table of Var values looked up by string name.
 */
using System.Collections.Generic;

namespace Draderel.Interface
{
    public class Access
    {
        public Access()
        {
            Variables = new Dictionary<string, Var>();
        }

        public string LicenceKey { get; set; }

        public Dictionary<string, Var> Variables { get; private set; }
    }
}
