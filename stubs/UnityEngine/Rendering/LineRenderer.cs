// Engine stand-in: Unity's LineRenderer; keeps its points, draws nothing.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        // Unity's line starts with two points.
        private Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            positions[index] = position;
        }
    }
}
