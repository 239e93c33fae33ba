/*
 * Declares StoreProvider and TradeSignal, two classes with no members.
 */
namespace Acme.Merchant
{
    public class StoreProvider
    {

    }

    public class TradeSignal
    {

    }
}
