// Stand-in for the game's analytics service: the scripts inject it, and nothing calls its members.
namespace Acme.Analytics
{
    public class AnalyticsManager
    {
    }
}
