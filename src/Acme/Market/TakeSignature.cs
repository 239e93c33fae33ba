namespace Acme.Market
{
    /// <summary>
    /// Handler of goods that the player got from the store.
    /// </summary>
    public delegate void TakeSignature(MarketUid uid);
}
