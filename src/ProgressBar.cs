/*
 * Spinner sprite that can turn in two ways: RotateProgress, for callers that step it themselves,
 * and StartProgress, which runs a coroutine every frame.
 */
using System.Collections;
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	[SerializeField]
	private UISprite progressbar;
	[SerializeField]
	private UISprite eventBG;

	private void Start()
	{
	}

	public void OnActive(bool _flag)
	{
		this.progressbar.gameObject.SetActive(_flag);
	}

	public void RotateProgress()
	{
		// Each call lowers z by 10 degrees and sets x and y to zero.
		this.progressbar.gameObject.transform.eulerAngles = new Vector3(0f, 0f, this.progressbar.gameObject.transform.eulerAngles.z - 10f);
	}

	public void StartProgress()
	{
		base.gameObject.SetActive(true);
		this.progressbar.gameObject.SetActive(true);
		if (null != this.eventBG)
		{
			this.eventBG.gameObject.SetActive(true);
		}
		base.StartCoroutine(_startProgress());
	}

	public void StopProgress()
	{
		// Deactivating this GameObject also stops any coroutine running on it.
		base.StopCoroutine("_startProgress");
		base.gameObject.SetActive(false);
		this.progressbar.gameObject.SetActive(false);
		if (null != this.eventBG)
		{
			this.eventBG.gameObject.SetActive(false);
		}
	}

	private IEnumerator _startProgress()
	{
		while (true)
		{
			// Turning by -360 × deltaTime each frame gives one clockwise turn per second at any
			// frame rate; at 60 fps that is about 6 degrees a frame.
			this.progressbar.gameObject.transform.Rotate(0f, 0f, -360f * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
	}
}
