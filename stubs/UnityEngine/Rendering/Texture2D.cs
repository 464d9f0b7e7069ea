// Engine stand-in: Unity's Texture2D; keeps its pixels in an array, uploads nothing.
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        private Color32[] pixels = new Color32[0];

        private Texture2D()
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            texWidth = width;
            texHeight = height;
            pixels = new Color32[width * height];
        }

        /// <summary>Coordinates outside the texture are clamped; an empty texture answers clear.</summary>
        public Color GetPixel(int x, int y)
        {
            if (pixels.Length == 0)
            {
                return new Color(0f, 0f, 0f, 0f);
            }
            x = Mathf.Clamp(x, 0, texWidth - 1);
            y = Mathf.Clamp(y, 0, texHeight - 1);
            return pixels[y * texWidth + x];
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != pixels.Length)
            {
                throw new UnityException("SetPixels32 called with invalid number of pixels in the array");
            }
            System.Array.Copy(colors, pixels, colors.Length);
        }

        public void Apply()
        {
        }

        /// <summary>New size; the pixels become undefined, here clear.</summary>
        public bool Resize(int width, int height)
        {
            texWidth = width;
            texHeight = height;
            pixels = new Color32[width * height];
            return true;
        }
    }

    public enum TextureFormat
    {
        RGBA32 = 4
    }
}
