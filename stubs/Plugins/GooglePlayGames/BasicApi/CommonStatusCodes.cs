// Plugin stand-in: Google Play Games' CommonStatusCodes; the type src/GooglePlayGames/IClientImpl.cs names, with the plugin's values for success and signed out.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success = 0,
        SignInRequired = 4
    }
}
