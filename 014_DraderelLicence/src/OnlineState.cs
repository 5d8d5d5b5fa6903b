namespace Draderel.Licence
{
    /// <summary>
    /// Beschreibt den Status der aktuellen Online-Verbindung
    /// </summary>
    public enum OnlineState
    {
        /// <summary>
        /// System ist offline oder benutzt einen Proxy-Server
        /// </summary>
        OfflineOrProxy = 0,
        /// <summary>
        /// Mutmaßliches Blockieren durch eine Firewall
        /// </summary>
        Firewall = 1,
        /// <summary>
        /// System ist mit dem Internet verbunden
        /// </summary>
        Online = 2
    }
}
