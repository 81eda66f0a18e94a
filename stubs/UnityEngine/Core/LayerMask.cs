// Stand-in for the Unity engine: LayerMask with Unity's built-in layer names; a host may name more.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        /// <summary>
        /// Names are looked up in the host's list, not in Unity's fixed 32 layer slots.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Host.layerNames.IndexOf(layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < Host.layerNames.Count ? Host.layerNames[layer] : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                    mask |= 1 << layer;
            }
            return mask;
        }
    }
}
