namespace Draderel.Marketplace.DraderelMarketplace
{
    /// <summary>
    /// One month of a customer's translation usage (characters translated) as the usage table holds it; the default
    /// value (not Initialised) stands for a month without a row.
    /// </summary>
    public struct TranslatorUsage
    {
        public TranslatorUsage(string zeitraum, int verbrauch)
        {
            Zeitraum = zeitraum;
            Verbrauch = verbrauch;
            Initialised = true;
        }

        public string Zeitraum { get; }

        public int Verbrauch { get; }

        public bool Initialised { get; }
    }
}
