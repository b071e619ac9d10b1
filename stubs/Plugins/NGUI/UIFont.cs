// Stand-in for NGUI's UIFont: whether the font is dynamic; MarkAsDirty has nothing to rebuild.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public bool isDynamic;

	public void MarkAsDirty() { }
}
