// Stand-in for Unity's LayerMask: a bit mask of layers. Layer names have no project settings here,
// so the built-in names keep their numbers and every other name gets the next free layer from 8 up
// on first lookup (the same number ever after); -1 once all 32 are taken.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        static readonly Dictionary<string, int> Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };
        static int _nextLayer = 8;

        int _mask;

        public int value { get { return _mask; } set { _mask = value; } }

        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            lock (Layers)
            {
                int layer;
                if (!Layers.TryGetValue(layerName, out layer))
                {
                    if (_nextLayer > 31) return -1;
                    layer = _nextLayer++;
                    Layers.Add(layerName, layer);
                }
                return layer;
            }
        }

        public static implicit operator int(LayerMask mask) { return mask._mask; }
        public static implicit operator LayerMask(int mask) { LayerMask m = new LayerMask(); m._mask = mask; return m; }
    }
}
