// Stand-in for Unity's Physics queries: there is no physics world, so no ray hits anything.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
