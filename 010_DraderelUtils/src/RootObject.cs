namespace Draderel.Utils
{
    /// <summary>
    /// Steht als Container für einen beliebigen Datentyp zur Verfügung
    /// </summary>
    public class RootObject<T>
    {
        /// <summary>
        /// Holds any value of type T; starts as default(T) until set.
        /// </summary>
        public T Result { get; set; }
    }
}
