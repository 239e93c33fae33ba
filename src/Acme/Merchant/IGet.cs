namespace Acme.Merchant
{
    /// <summary>
    /// Gives the entry with a uid, or null when there is none.
    /// </summary>
    public interface IGet<T>
    {
        T Get(string uid);
    }
}
