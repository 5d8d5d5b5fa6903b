// Stand-in for the usage reports of the licence server client `Key` (SendRamUsage, SendHeartbeat): the
// services send their RAM usage and heartbeats to the licence server under their licence key. The licence
// server is not here and knows no key, so it refuses each report as it refuses an unknown key; the callers
// log that and go on.
using System;

namespace Draderel.Licence
{
    public static partial class Key
    {
        /// <summary>
        /// Sends the RAM usage text of the services under the licence key and customer number.
        /// </summary>
        public static void SendRamUsage(string licenceKey, string kdNr, string ramUsages)
        {
            Refuse("RAM usage", licenceKey, ramUsages);
        }

        /// <summary>
        /// Sends the heartbeats (JSON list) under the licence key and customer number.
        /// </summary>
        public static void SendHeartbeat(string licenceKey, string kdNr, string heartbeats)
        {
            Refuse("heartbeat", licenceKey, heartbeats);
        }

        private static void Refuse(string report, string licenceKey, string content)
        {
            if (content == null)
            {
                throw new ArgumentNullException(nameof(content));
            }
            var answer = LicenceServer.Validate(licenceKey);
            if (!active(answer))
            {
                throw new InvalidOperationException($"The licence server refused the {report}: {answer["inactivereason"]}");
            }
        }
    }
}
