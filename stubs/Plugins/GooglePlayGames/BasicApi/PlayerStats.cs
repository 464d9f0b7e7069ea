// Plugin stand-in: Google Play Games' PlayerStats; only the type, which src/GooglePlayGames/IClientImpl.cs names.
namespace GooglePlayGames.BasicApi
{
    public class PlayerStats
    {
    }
}
