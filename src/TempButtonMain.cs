using UnityEngine;

public class TempButtonMain : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Goes straight to the main lobby scene.
	/// </summary>
	void OnClick()
	{
		// MainLobby
		Application.LoadLevel("UIMain");
	}
}
