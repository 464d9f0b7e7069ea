// Engine stand-in: Unity's Handheld; a movie "plays" and ends at once.
namespace UnityEngine
{
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return true;
        }
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2
    }
}
