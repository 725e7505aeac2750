// Stand-in for the Unity engine (not the engine itself): LayerMask and the layer names (built-in ones plus the project's).
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] ms_aLayerNames = BuildLayerNames();

        private int m_iMask;

        public int value { get { return m_iMask; } set { m_iMask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_iMask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask oMask;
            oMask.m_iMask = intVal;
            return oMask;
        }

        private static string[] BuildLayerNames()
        {
            string[] aNames = new string[32];
            aNames[0] = "Default";
            aNames[1] = "TransparentFX";
            aNames[2] = "Ignore Raycast";
            aNames[4] = "Water";
            aNames[5] = "UI";
            aNames[8] = "DragAndDrop";
            aNames[9] = "Exterior";
            return aNames;
        }

        // -1 for an unknown name.
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < ms_aLayerNames.Length; i++)
                if (ms_aLayerNames[i] != null && ms_aLayerNames[i] == layerName) return i;
            return -1;
        }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= ms_aLayerNames.Length) return "";
            return ms_aLayerNames[layer] ?? "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int iMask = 0;
            foreach (string sName in layerNames)
            {
                int iLayer = NameToLayer(sName);
                if (iLayer != -1) iMask |= 1 << iLayer;
            }
            return iMask;
        }
    }
}
