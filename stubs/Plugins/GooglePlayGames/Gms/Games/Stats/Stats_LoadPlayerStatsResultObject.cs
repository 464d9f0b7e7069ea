// Plugin stand-in: Google Play Games' Java wrapper Stats_LoadPlayerStatsResultObject; only the type, which src/Com/Google/Android/Gms/Games/Stats/GetPlayerStatsResult.cs names.
namespace Com.Google.Android.Gms.Games.Stats
{
    // The plugin's class implements Stats_LoadPlayerStatsResult; that interface is defined in src, which this assembly cannot see.
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
