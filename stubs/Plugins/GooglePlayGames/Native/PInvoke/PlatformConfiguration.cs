// Plugin stand-in: Google Play Games' native PlatformConfiguration; only the type, which src/GooglePlayGames/IClientImpl.cs names.
namespace GooglePlayGames.Native.PInvoke
{
    public abstract class PlatformConfiguration
    {
    }
}
