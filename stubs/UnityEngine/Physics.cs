// Stand-in for Unity's Physics queries: a ray meets the box colliders of the contacts (Collider.Raycast), in x and y.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            RaycastHit hitInfo;
            return Collider.Raycast(ray, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            return Collider.Raycast(ray, out hitInfo, maxDistance, layerMask);
        }
    }
}
