namespace Draderel.Interface
{
    /// <summary>
    /// Stufe einer Bestandsstaffelung.
    /// </summary>
    public class BestandsstaffelungStep
    {
        /// <summary>
        /// Anzahl der vom Shop zu verbrauchenden Artikel für diese Stufe.
        /// </summary>
        public long UpTo
        {
            // A step applies up to this quantity. Its ordering relative to other steps is up to
            // the consumer.
            get;
            set;
        }

        /// <summary>
        /// Bestand, den der Shop dem Kunden anzeigen soll für diese Stufe
        /// </summary>
        public long Stock
        {
            // The stock figure shown instead of the real quantity within this step.
            get;
            set;
        }
    }
}
