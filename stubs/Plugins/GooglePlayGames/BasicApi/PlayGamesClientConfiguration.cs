// Plugin stand-in: Google Play Games' PlayGamesClientConfiguration; only the type, which src/GooglePlayGames/IClientImpl.cs names.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
    }
}
