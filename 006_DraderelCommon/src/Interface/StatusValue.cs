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
        // What the scheduler's ghost detection (019) counts as settled.
        Ignore,
        Ok,
        Error,
        // Upload states the shop comparer (020) reads: skipped by the upload, and parked until it goes on.
        UploadSkip,
        UploadParked,
        // Names the article sync task (019) uses; where a meaning stands above, the name takes its value.
        Undefined = Unknown,
        ACTION = Scheduled,
        IN_PROGRESS = InProgress,
        Successful = Uploaded,
        Delete = UploadParked + 1,
        NotFound,
        NeedsDelete
    }
}
