// Engine stand-in: Unity's NavMesh queries; no navmesh is baked, so every point counts as on it.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        // The project's Navigation areas: Unity's three built-in ones, then the game's "Layer1".."Layer29"
        // in the user slots 3..31 (the project settings are not in src; this is their stand-in).
        private static readonly string[] builtInAreas = { "Walkable", "Not Walkable", "Jump" };
        private static readonly float[] areaCosts = CreateAreaCosts();

        // The point itself, on the first area the mask allows; no hit when the mask allows none.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            if (areaMask == 0)
            {
                return false;
            }
            hit.position = sourcePosition;
            hit.mask = areaMask & -areaMask;
            return true;
        }

        // -1 when no area has that name.
        public static int GetAreaFromName(string areaName)
        {
            for (int i = 0; i < builtInAreas.Length; i++)
            {
                if (builtInAreas[i] == areaName)
                {
                    return i;
                }
            }
            int number;
            if (areaName != null && areaName.StartsWith("Layer") && int.TryParse(areaName.Substring(5), out number)
                && number >= 1 && number + builtInAreas.Length - 1 < areaCosts.Length && areaName == "Layer" + number)
            {
                return number + builtInAreas.Length - 1;
            }
            return -1;
        }

        public static int GetNavMeshLayerFromName(string layerName)
        {
            return GetAreaFromName(layerName);
        }

        public static void SetAreaCost(int areaIndex, float cost)
        {
            if (areaIndex >= 0 && areaIndex < areaCosts.Length)
            {
                areaCosts[areaIndex] = cost;
            }
        }

        private static float[] CreateAreaCosts()
        {
            float[] costs = new float[32];
            for (int i = 0; i < costs.Length; i++)
            {
                costs[i] = 1f;
            }
            costs[2] = 2f;
            return costs;
        }
    }
}
