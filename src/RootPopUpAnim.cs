/*
 * Plays a show animation on wake. Close plays the close animation and destroys the object 0.02 s
 * later through a coroutine. Either animation is skipped when no Animation is assigned.
 */
using System;
using System.Collections;
using UnityEngine;

public class RootPopUpAnim : MonoBehaviour
{
	[SerializeField]
	private Animation _Anim;

	private void Awake()
	{
		if (null != this._Anim)
		{
			this._Anim.Play("PopUpShowAnim");
		}
	}

	public void Close()
	{
		if (null != this._Anim)
		{
			this._Anim.Play("PopUpCloseAnim");
		}
		this.EndPopUp();
	}

	public void EndPopUp()
	{
		base.StartCoroutine("EndCommonPopUp");
	}

	private IEnumerator EndCommonPopUp()
	{
		yield return new WaitForSeconds(0.02f);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}
}
