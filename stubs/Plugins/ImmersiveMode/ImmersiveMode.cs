// Plugin stand-in: the Android immersive-mode wrapper; there is no Android activity here, so it does nothing.
public static class ImmersiveMode
{
    public static void AddCurrentActivity()
    {
    }
}
