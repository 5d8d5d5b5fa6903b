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
        Online = 2,
        /// <summary>
        /// Name für OfflineOrProxy, unter dem der CoreService liest
        /// </summary>
        Offline = OfflineOrProxy,
        /// <summary>
        /// Name für Firewall, unter dem der CoreService liest
        /// </summary>
        FirewallError = Firewall,
        /// <summary>
        /// Name für Online, unter dem der CoreService liest (Server erreichbar)
        /// </summary>
        ProblematicSsl = Online
    }
}
