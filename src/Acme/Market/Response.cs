namespace Acme.Market
{
    /// <summary>
    /// Outcome of a store purchase or subscription.
    /// </summary>
    public enum Response
    {
        Success,
        Fail,
        Deferred
    }
}
