namespace Acme.Merchant
{
    /// <summary>
    /// Something found by its uid.
    /// </summary>
    public interface IUnique
    {
        string Uid { get; }
    }
}
