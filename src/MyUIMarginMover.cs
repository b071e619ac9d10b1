/*
 * On start, this moves four objects to the screen edges, using half the pixel width and half the
 * pixel height as local offsets, computed with integer division.
 */
using UnityEngine;

public class MyUIMarginMover : MonoBehaviour 
{

	public GameObject Top; 
	public GameObject Bottom; 
	public GameObject Left; 
	public GameObject Right;
	
	void Start () {		
		Top.transform.localPosition = new Vector3(0 , Screen.height / 2, 0);
		Bottom.transform.localPosition = new Vector3(0, -Screen.height / 2, 0);
		Right.transform.localPosition = new Vector3(Screen.width/2 , 0, 0);
		Left.transform.localPosition = new Vector3(-Screen.width / 2, 0, 0);
	}
	
}
