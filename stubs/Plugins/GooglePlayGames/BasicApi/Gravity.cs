// Plugin stand-in: Google Play Games' Gravity (where popups are placed); the type src/GooglePlayGames/IClientImpl.cs names, none of its values.
namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
    }
}
