namespace Draderel.Wawi.JTL
{
    /// <summary>
    /// Tax setting of an order (tAuftrag.nSteuereinstellung, tBestellung.nUStFrei). The values are
    /// the numbers stored in the inventory database.
    /// </summary>
    public enum UStFrei
    {
        /// <summary>Taxable delivery.</summary>
        NichtUstFrei = 0,

        /// <summary>Intra-community delivery to a customer with a VAT id.</summary>
        Igl = 10,

        /// <summary>Tax-free delivery to a country outside the EU.</summary>
        AusserhalbEu = 15,

        /// <summary>Reverse charge.</summary>
        ReverseCharge = 20
    }
}
