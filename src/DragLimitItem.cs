/*
 * Stops the lobby drag camera once the focused hero slot has shrunk to dragStopScale or smaller.
 */
using UnityEngine;

public class DragLimitItem : MonoBehaviour
{
    public MyNGUIScrollSnapForMainLobby _scroolSnap;

    int _index;

    public float dragStopScale =0.6f;

    // Use this for initialization
    void Start ()
    {
        _index = this.gameObject.GetComponent<MyUIMainLobbyHeroDeckSlot>().Index;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Only the slot whose index matches the snap's current index is checked. With the default
        // 0.6, an x scale of 0.55 stops the drag.
        int currIndex = _scroolSnap.GetCurrIndex();
        if(currIndex == _index)
        {
            if(transform.localScale.x <= dragStopScale)
            {
                gameObject.GetComponent<UIDragCameraForMainLobby>().StopDrag();
            }
        }
    }
}
