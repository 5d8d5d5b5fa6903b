// Stand-in for the licence server client `Gateway` (CheckCommunication). The licence server stand-in
// runs with this program, so it is reachable: the check answers that the machine is online.
namespace Draderel.Licence
{
    public static class Gateway
    {
        /// <summary>
        /// Tells whether the licence servers can be reached.
        /// </summary>
        public static OnlineState CheckCommunication()
        {
            return OnlineState.Online;
        }
    }
}
