/*
 * This fades a UI panel in or out with a HOTween alpha tween and switches its colliders along with
 * it. _isEnabled starts true, so Show does nothing until Hide has run, and repeated calls in the
 * same direction are ignored.
 */
using UnityEngine;
using Holoville.HOTween;

public class MyUIPanelController : MonoBehaviour 
{
	#region fields
	[SerializeField] UIPanel _panel;
	[SerializeField] Collider[] _colliders;

	private Tweener _tweener;
	private bool _isEnabled = true;
	#endregion
	#region methods
	public void Show(float fadeDuration, EaseType fadeEaseType)
	{		
		if ( _isEnabled ) 
		{
			return ;
		}
		_isEnabled = true;

		if (_colliders != null) 
		{
			foreach(Collider c in _colliders)
			{			
				c.enabled = true;
			}
		}
		_panel.enabled = true;


		// The running tween is killed first so an earlier fade-out cannot fight this fade-in.
		if (null != _tweener) {
			_tweener.Kill();
		}
		_tweener = HOTween.To(_panel, fadeDuration, new TweenParms()
		                      			.Prop("alpha", 1f, false)
		                      			.Ease(fadeEaseType)
		                      			.OnComplete(OnCompleteShow));	
	}

	private void OnCompleteShow()
	{
	}
	
	public void Hide(float fadeDuration, EaseType fadeEaseType)
	{		
		if ( !_isEnabled ) 
		{
			return;
		}
		_isEnabled = false;	

		// Colliders go off at once, so the fading panel takes no input. The panel itself is
		// disabled only when the fade completes.
		if (_colliders != null) 
		{
			foreach(Collider c in _colliders)
			{
				c.enabled = false;
			}
		}

		if (null != _tweener) {
			_tweener.Kill();
		}
		_tweener = HOTween.To(_panel, fadeDuration, new TweenParms()
		                      			.Prop("alpha", 0f, false)
		                      			.Ease(fadeEaseType)
		                      			.OnComplete(OnCompleteHide));
	
	}

	private void OnCompleteHide()
	{
		_panel.enabled = false;
	}	

	public bool IsEnabled()
	{
		return _isEnabled;
	}
	#endregion
}
