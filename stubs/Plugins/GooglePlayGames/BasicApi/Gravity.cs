// Plugin stand-in: Google Play Games' Gravity (where popups are placed); the type src/GooglePlayGames/IClientImpl.cs names.
namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1
    }
}
