// Stand-in for Unity's Touch: one finger's state in a frame, made by a host or test through
// Input.SetTouches.
namespace UnityEngine
{
    public struct Touch
    {
        public Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.phase = phase;
        }

        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}
