using System.Collections.Generic;

namespace Draderel.Common.Interface
{
    /// <summary>
    /// States in their intended order, from Invalid to Uploaded.
    /// </summary>
    public enum StatusValue
    {
        Invalid,            // Ungültig
        Scheduled,          // Wurde als nächster in die Queue eingereiht
        Asserted,           // Wurde auf Korrektheit überprüft
        Marketplaced,       // Wurde von den Portalen angenommen und validiert
        InProgress,         // Wird gerade bearbeitet (Downloaded by MarketplaceHandler)
        Uploaded,           // Wurde an den anderen Endpunkt übertragen.
        None,               // Noch nicht bearbeitet
        Unknown,            // Unbekannt
        // States the article sync task (019) reads for images and variants.
        Delete,
        NotFound,
        NeedsDelete
    }
}
