// Engine stand-in: Unity's Texture, the base of textures; keeps its size, draws nothing.
namespace UnityEngine
{
    public class Texture : Object
    {
        // A blank texture (a placeholder asset) is 0 by 0.
        protected int texWidth;
        protected int texHeight;

        protected Texture()
        {
        }

        public int width
        {
            get { return texWidth; }
        }

        public int height
        {
            get { return texHeight; }
        }
    }
}
