// Stand-in for Unity's Ray: an origin and a unit direction.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            direction.Normalize();
            _direction = direction;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get { return _direction; } set { value.Normalize(); _direction = value; } }

        public Vector3 GetPoint(float distance) { return origin + _direction * distance; }
    }
}
