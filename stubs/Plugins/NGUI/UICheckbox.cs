// Stand-in for NGUI's UICheckbox: holds whether it is checked.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}
