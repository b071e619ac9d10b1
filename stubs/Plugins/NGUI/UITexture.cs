// Stand-in for NGUI's UITexture: holds its texture and material; draws nothing.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
}
