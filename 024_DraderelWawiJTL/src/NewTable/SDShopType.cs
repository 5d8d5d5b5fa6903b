namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Kind of a web shop row of the inventory (tShop.nTyp). The add-on writes its own shops with
    /// 3, as its database trigger on tShop expects (cAPIKey 'draderel' and nTyp 3).
    /// </summary>
    public enum SDShopType : byte
    {
        DraderelShop = 3
    }
}
