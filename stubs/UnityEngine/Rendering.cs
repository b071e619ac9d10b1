// Stand-in for Unity's renderers and render assets (Material, textures): hold their settings, draw nothing.
namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32 = 0 }
    public enum RenderTextureReadWrite { Default = 0 }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] _positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
    }

    public class Material : Object
    {
        public Material(Material source) { if (source != null) { mainTexture = source.mainTexture; name = source.name; } }
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// Arguments are ignored here, while Unity's RenderTexture keeps them as its size, depth
        /// and format.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) { }
    }
}
