// Engine stand-in: Unity's LayerMask value type and its layer-name table.
namespace UnityEngine
{
    public struct LayerMask
    {
        // The project's layer names by index; unnamed layers are empty.
        private static readonly string[] layerNames = CreateLayerNames();

        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        // -1 when no layer has that name.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            for (int i = 0; i < layerNames.Length; i++)
            {
                if (layerNames[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }

        // Built-in layers plus the game's own, at the indices GlobalLayers gives them.
        private static string[] CreateLayerNames()
        {
            // The names are fixed in code here, while Unity takes a project's layer names from its
            // Tags and Layers settings.
            string[] names = new string[32];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = "";
            }
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Graphics2D";
            names[9] = "Graphics3D";
            names[10] = "GUI";
            names[11] = "PausedGUI";
            names[12] = "Path";
            names[13] = "Property";
            names[14] = "NPCLight_1";
            names[15] = "NPCLight_2";
            names[16] = "Tag_1";
            names[17] = "Tag_2";
            names[18] = "Tag_3";
            names[30] = "AutoEnter";
            names[31] = "Wall";
            return names;
        }
    }
}
