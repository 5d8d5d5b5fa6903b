namespace Draderel.Logistican.Enums
{
    /// <summary>
    /// How a label service is driven. Cron: the shipping tool's timer looks for new shipments
    /// (TaskCheckLogistican) and hands each to the service.
    /// </summary>
    public enum Features
    {
        Cron
    }
}
