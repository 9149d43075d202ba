// Stand-in for the Google Play services API types that the Gms mirrors in src/ name; nothing
// calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public abstract class PendingResult<R> where R : Result
    {
    }

    public abstract class GoogleApiClient
    {
    }
}
