namespace Draderel.Utils
{
    /// <summary>
    /// The settings every web request of the programs uses (ApplicationSettings sets them at the
    /// start of a service).
    /// </summary>
    public partial class ApiRequest
    {
        /// <summary>
        /// Milliseconds until a request gives up.
        /// </summary>
        public static int Timeout { get; set; } = 100000;

        /// <summary>
        /// How many connections to one server may be open at once.
        /// </summary>
        public static int ParallelConnectionLimit { get; set; } = 10;

        public static bool UseNagleAlgorithm { get; set; }

        public static bool Expect100Continue { get; set; }
    }
}
