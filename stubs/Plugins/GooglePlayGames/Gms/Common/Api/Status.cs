// Plugin stand-in: Google Play Games' Java wrapper Status; only the type, which src/Com/Google/Android/Gms/Common/Api/Result.cs names.
namespace Com.Google.Android.Gms.Common.Api
{
    // The plugin's Status also implements Result; Result is defined in src, which this assembly cannot see.
    public class Status
    {
    }
}
