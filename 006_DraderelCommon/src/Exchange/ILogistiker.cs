/*
 * Carrier contract: name matching, a delivered-today check for a Sending, and a display name,
 * Bitmap logo, tracking URL and Between text.
 */
using System.Drawing;

namespace Draderel.Common.Exchange
{
    public interface ILogistiker
    {
        bool IsLogistiker(string name);
        bool IsDeliveredToday(Sending sending);

        string Name { get; }
        Bitmap Logo { get; }
        string TrackingUrl { get; }
        string Between { get; }
    }
}
