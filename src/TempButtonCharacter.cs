using UnityEngine;

public class TempButtonCharacter : MonoBehaviour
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
	/// Goes straight to the hero store scene.
	/// </summary>
	void OnClick()
	{
		// HeroStore
		Application.LoadLevel("UIHeroStore");
	}
}
