// Plugin stand-in: Google Play Games' CommonStatusCodes; the type src/GooglePlayGames/IClientImpl.cs names, none of its values.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }
}
