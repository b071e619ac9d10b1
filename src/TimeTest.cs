using UnityEngine;

public class TimeTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // deltaTime scales with timeScale, so it logs 0 while paused.
        Debug.Log(Time.deltaTime);
	}

    void OnGUI()
    {
        // These buttons set timeScale to pause, half speed or normal speed.
        if (GUILayout.Button("0"))
        {
            Time.timeScale = 0;
        }
        if (GUILayout.Button("0.5"))
        {
            Time.timeScale = 0.5f;
        }
        if (GUILayout.Button("1"))
        {
            Time.timeScale = 1;
        }
    }
}
