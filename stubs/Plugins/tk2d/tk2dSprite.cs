// Stand-in for 2D Toolkit's tk2dSprite: holds its colour and scale; draws nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public Vector3 scale = Vector3.one;
}
