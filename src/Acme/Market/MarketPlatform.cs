/*
 * Store platforms; None is the default value zero.
 */
namespace Acme.Market
{
    public enum MarketPlatform
    {
        None,
        Android,
        Apple
    }
}
