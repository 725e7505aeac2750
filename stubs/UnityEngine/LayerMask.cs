// Stand-in for the Unity engine (not the engine itself): LayerMask's layer names, both ways (built-in ones plus the project's).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] ms_aLayerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "DragAndDrop", "Exterior" };

        // -1 for an unknown name.
        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : Array.IndexOf(ms_aLayerNames, layerName);
        }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= ms_aLayerNames.Length) return "";
            return ms_aLayerNames[layer] ?? "";
        }
    }
}
