/*
 * Shows a spinner over three background layers. StartProgressScen turns the visuals on and sets
 * isProgressThread. Update then turns the spinner 10 degrees each time more than 0.1 s has built
 * up. StopProgressScene clears the flag and hides everything.
 */
using System.Collections;
using UnityEngine;

public class Popup_ProgressManager : MonoBehaviour
{
	[SerializeField]
	private ProgressBar progressBar;
	[SerializeField]
	private UISprite sprite_BG;
	[SerializeField]
	private UISprite sprite_BG2;
	[SerializeField]
	private UISprite sprite_BG3;
	/// <summary>
	/// Controls rotation in both Update and ProgressThread.
	/// </summary>
	private bool isProgressThread;
	private float timer;

	private void Start()
	{
		this.progressBar.OnActive(false);
		this.sprite_BG.gameObject.SetActive(false);
		this.sprite_BG2.gameObject.SetActive(false);
		this.sprite_BG3.gameObject.SetActive(false);
	}

	private void Update()
	{
		this.timer += Time.deltaTime;
		// The timer resets to 0 instead of subtracting 0.1, so any overshoot is dropped. At 60 fps
		// it passes 0.1 on the seventh frame (about 0.117 s), giving roughly 8.6 steps a second.
		if (this.timer > 0.1f)
		{
			if (this.isProgressThread)
			{
				this.progressBar.RotateProgress();
			}
			this.timer = 0f;
		}
	}

	public void StartProgressScen()
	{
		this.sprite_BG3.gameObject.SetActive(true);
		this.sprite_BG2.gameObject.SetActive(true);
		this.sprite_BG.gameObject.SetActive(true);
		this.progressBar.OnActive(true);
		this.isProgressThread = true;
	}

	public void StopProgressScene()
	{
		this.isProgressThread = false;
		this.progressBar.OnActive(false);
		this.sprite_BG.gameObject.SetActive(false);
		this.sprite_BG2.gameObject.SetActive(false);
		this.sprite_BG3.gameObject.SetActive(false);
	}

	private IEnumerator ProgressThread()
	{
		Debug.Log("isProgressThread : " + this.isProgressThread);
		// The loop ends on the first check after StopProgressScene clears the flag.
		while (this.isProgressThread)
		{
			Debug.Log("ProgressThread");
			this.progressBar.RotateProgress();
			yield return new WaitForSeconds(0.1f);
		}
		yield break;
	}
}
