// Stand-in for Unity's colliders, character controller and collision data. Contacts are plain boxes in x and y (the game is 2D):
// CharacterController.Move stops on solid (non-trigger) box colliders, and after Update each frame (Engine.Step) overlapping pairs
// where one side is a trigger get OnTriggerEnter when they begin to touch and OnTriggerExit when they part; Physics.Raycast hits the same
// boxes. No rigid bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        protected const float Skin = 0.01f;
        static readonly List<Collider> s_colliders = new List<Collider>();
        static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        public Collider() { s_colliders.Add(this); }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        bool Live { get { return !_destroyed && enabled && _gameObject != null && !_gameObject._isAsset && _gameObject.activeInHierarchy; } }

        // The moving body the collider is part of: the nearest CharacterController up its hierarchy, else the collider itself.
        Collider Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    CharacterController body = t.GetComponent<CharacterController>();
                    if (body != null) return body;
                }
                return this;
            }
        }

        static List<Collider> LiveColliders()
        {
            s_colliders.RemoveAll(c => c._destroyed);
            return s_colliders.FindAll(c => c.Live);
        }

        static float On(Vector3 v, int axis) { return axis == 0 ? v.x : v.y; }

        static bool Overlap(Bounds a, Bounds b, int axis) { return On(a.min, axis) < On(b.max, axis) - Skin && On(b.min, axis) < On(a.max, axis) - Skin; }

        /// <summary>Called by the player loop after Update: trigger contacts begun and ended since the last frame.</summary>
        internal static void RaiseTriggers()
        {
            List<KeyValuePair<Collider, Bounds>> boxes = LiveColliders().ConvertAll(c => new KeyValuePair<Collider, Bounds>(c, c.bounds));
            boxes.Sort((a, b) => a.Value.min.x.CompareTo(b.Value.min.x));
            List<(Collider, Collider)> overlapping = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count && boxes[j].Value.min.x < boxes[i].Value.max.x - Skin; j++)
                {
                    Collider a = boxes[i].Key, b = boxes[j].Key;
                    if ((a.isTrigger || b.isTrigger) && Overlap(boxes[i].Value, boxes[j].Value, 1) && a.Body != b.Body)
                        overlapping.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            foreach ((Collider a, Collider b) pair in overlapping)
            {
                if (!s_touching.Contains(pair))
                {
                    if (!pair.a.Live || !pair.b.Live) continue;
                    Send("OnTriggerEnter", pair.a, pair.b);
                }
                touching.Add(pair);
            }
            foreach ((Collider a, Collider b) pair in s_touching)
                if (!touching.Contains(pair) && !pair.a._destroyed && !pair.b._destroyed) Send("OnTriggerExit", pair.a, pair.b);
            s_touching = touching;
        }

        static void Send(string message, Collider a, Collider b)
        {
            a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (!b._destroyed) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// The nearest live collider on a layer of the mask whose x-y box the ray meets within maxDistance (the boxes reach along z
        /// without end, so a ray along z meets a box whose x-y bounds hold its origin, at distance 0). A ray that starts in a box
        /// meets it at its origin.
        /// </summary>
        internal static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds box = c.bounds;
                float enter = 0f, exit = maxDistance;
                Vector3 normal = -ray.direction;
                for (int axis = 0; axis < 2; axis++)
                {
                    float from = On(ray.origin, axis), way = On(ray.direction, axis);
                    if (way == 0f)
                    {
                        if (from < On(box.min, axis) || from > On(box.max, axis)) exit = -1f;
                        continue;
                    }
                    float t0 = (On(box.min, axis) - from) / way, t1 = (On(box.max, axis) - from) / way;
                    exit = Math.Min(exit, Math.Max(t0, t1));
                    if (Math.Min(t0, t1) <= enter) continue;
                    enter = Math.Min(t0, t1);
                    normal = axis == 0 ? new Vector3(-Math.Sign(way), 0f, 0f) : new Vector3(0f, -Math.Sign(way), 0f);
                }
                if (enter > exit || (hit.collider != null && enter >= hit.distance)) continue;
                hit = new RaycastHit { point = ray.GetPoint(enter), normal = normal, distance = enter, collider = c };
            }
            return hit.collider != null;
        }

        // Moves the box along one axis (0 x, 1 y) by distance, stopping at the nearest face of a solid box of another body in the way;
        // a box that reaches back into it by less than reach (a tile laid under a minion that has begun to fall) puts it out on that face.
        protected Collider Sweep(int axis, ref float distance, float reach)
        {
            if (distance == 0f) return null;
            Bounds me = bounds;
            Collider body = Body, stop = null;
            float nearest = Math.Abs(distance);
            foreach (Collider c in LiveColliders())
            {
                if (c.isTrigger || !(c is BoxCollider) || c.Body == body) continue;
                Bounds box = c.bounds;
                if (!Overlap(me, box, 1 - axis)) continue;
                float gap = distance > 0f ? On(box.min, axis) - On(me.max, axis) : On(me.min, axis) - On(box.max, axis);
                if (gap < -reach || gap >= nearest) continue;
                nearest = gap;
                stop = c;
            }
            if (stop != null) distance = Math.Sign(distance) * nearest;
            return stop;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
        public override Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class CharacterController : Collider
    {
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public bool isGrounded { get; private set; }
        public override Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(new Vector3(radius * 2f, height, radius * 2f), transform.lossyScale)); } }

        /// <summary>Moves along x, then y, stopping at solid boxes (and out of one it sank into by less than half its height): a box
        /// below sets isGrounded; each stop sends OnControllerColliderHit with the box's face normal.</summary>
        public void Move(Vector3 motion)
        {
            float x = motion.x, y = motion.y;
            Collider side = Sweep(0, ref x, Skin);
            transform.position = transform.position + new Vector3(x, 0f, motion.z);
            Collider floorOrCeiling = Sweep(1, ref y, bounds.extents.y);
            transform.position = transform.position + new Vector3(0f, y, 0f);
            isGrounded = floorOrCeiling != null && motion.y < 0f;
            if (side != null) gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = side, normal = motion.x > 0f ? Vector3.left : Vector3.right }, SendMessageOptions.DontRequireReceiver);
            if (floorOrCeiling != null) gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = floorOrCeiling, normal = motion.y < 0f ? Vector3.up : Vector3.down }, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; set; }
        public Vector3 normal { get; set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collision
    {
        public Collider collider { get; set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
}
