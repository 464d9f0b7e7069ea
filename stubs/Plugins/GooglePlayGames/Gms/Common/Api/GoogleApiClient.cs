// Plugin stand-in: Google Play Games' Java wrapper GoogleApiClient; only the type, which src/Com/Google/Android/Gms/Games/Stats/GetPlayerStatsResult.cs names.
namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient
    {
    }
}
