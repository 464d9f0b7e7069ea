// Plugin stand-in: Google Play Games' Java wrapper PendingResult<R>; only the type, which src/Com/Google/Android/Gms/Games/Stats/GetPlayerStatsResult.cs names.
namespace Com.Google.Android.Gms.Common.Api
{
    // The plugin constrains R to Result; Result is defined in src, which this assembly cannot see.
    public class PendingResult<R>
    {
    }
}
