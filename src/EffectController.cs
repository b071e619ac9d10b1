/*
 * Schedules and tracks visual effects for the owner. PlayEffect clones a unit from the data
 * controller and queues it with a countdown. Each update removes playing units that have stopped,
 * then counts down the queued ones and starts each one whose time is up, moving it to the playing
 * list. Enabling or disabling clears the queue and the head-icon map and stops every playing unit.
 * Head icons are pooled objects attached above the character and tracked by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectController : AController
{
	[SerializeField] private EffectDataController _effectDataController;
	
	private List<PlayEffectInfo>			_playEffectInfos = new List<PlayEffectInfo>();
	private List<PlayEffectInfo>			_playingEffectInfos = new List<PlayEffectInfo>();
	private Dictionary<string, MyPoolObject>	_itemHeadIconDic = new Dictionary<string, MyPoolObject>();

	protected override void OnInit()
	{
		_effectDataController.Init();
	}

	protected override void OnEnable()
	{
		_playEffectInfos.Clear();
		_itemHeadIconDic.Clear();
		
		foreach (PlayEffectInfo info in _playingEffectInfos)
		{
			info.EffectUnit.Stop();
		}
		_playingEffectInfos.Clear();
	}
	
	protected override void OnDisable()
	{
		_playEffectInfos.Clear();
		_itemHeadIconDic.Clear();
		
		foreach (PlayEffectInfo info in _playingEffectInfos)
		{
			info.EffectUnit.Stop();
		}
		_playingEffectInfos.Clear();
	}

	protected override void OnMyUpdate()
	{
		// Both lists are walked backwards so that RemoveAt does not shift entries still to be
		// visited.
		for(int i = _playingEffectInfos.Count -1; i>=0; i--)
		{
			PlayEffectInfo info = _playingEffectInfos[i];
			if (!info.EffectUnit.IsPlaying())
			{
				_playingEffectInfos.RemoveAt(i);
			}
		}

		for(int i = _playEffectInfos.Count -1; i>=0; i--)
		{
			PlayEffectInfo info = _playEffectInfos[i];
			info.RemainTime -= Time.deltaTime;
			// A queued unit starts on the first update where its RemainTime drops to zero or
			// below.
			if (info.RemainTime <= 0f)
			{
				_playingEffectInfos.Add(info);
				_playEffectInfos.RemoveAt(i);
				// The unit is played with the owner's transform and the main camera container's
				// transform, and the end delegate given to PlayEffect is passed on here.
				info.EffectUnit.Play(Owner.transform, Play.Instance.MainCameraContainerTransform, info.OnEndPlayDel);
			}
		}
	}

	public MyInGameObject ShowItemHeadIcon(string iconName)
	{
		MyPoolObject myPoolObject = Play.Instance.PoolManager.GetObject(iconName);
		// Dictionary.Add throws if an icon with the same name is already shown, so a name must be
		// hidden before it is shown again.
		_itemHeadIconDic.Add(iconName, myPoolObject);
		MyInGameObject myInGameObject = myPoolObject.GetComponent<MyInGameObject>();
		myInGameObject.transform.parent = Owner.transform;
		// The icon is parented to the owner and raised by the CharacterController's height above
		// the owner's origin.
		myInGameObject.transform.localPosition = Vector3.up * Owner.MoveController.CharacterController.height;
		myInGameObject.Enable();
		return myInGameObject;
	}

	public void HideItemHeadIcon(string iconName)
	{
		MyPoolObject myPoolObject = null;
		// An unknown name leaves myPoolObject null, and that null is then passed to ReturnObject.
		_itemHeadIconDic.TryGetValue(iconName, out myPoolObject);
		_itemHeadIconDic.Remove(iconName);
		Play.Instance.PoolManager.ReturnObject(myPoolObject);
	}

	public bool HasEffect(string name)
	{
		foreach (PlayEffectInfo info in _playingEffectInfos)
		{
			if (info.EffectUnit.Name == name)
			{
				return true;
			}
		}

		foreach (PlayEffectInfo info in _playEffectInfos)
		{
			if (info.EffectUnit.Name == name)
			{
				return true;
			}
		}
		return false;
	}

	public void StopEffect(string name)
	{
		// Each list stops at its first match. Removing inside foreach works here only because
		// break ends the loop right after the removal.
		foreach (PlayEffectInfo info in _playEffectInfos)
		{
			if (info.EffectUnit.Name == name)
			{
				info.EffectUnit.Stop();
				_playEffectInfos.Remove(info);
				break;
			}
		}
		
		foreach (PlayEffectInfo info in _playingEffectInfos)
		{
			if (info.EffectUnit.Name == name)
			{
				info.EffectUnit.Stop();
				_playingEffectInfos.Remove(info);
				break;
			}
		}
	}

	public AEffectUnit PlayEffect(string name, DelegateString onEndPlayDel = null)
	{
		AEffectUnit effectUnit = _effectDataController.GetEffectUnit(name);
		if (effectUnit != null)
		{
			// Cloning means each call queues its own instance, so the same effect name can be
			// queued or playing more than once at a time.
			effectUnit = (AEffectUnit)effectUnit.Clone();
			_playEffectInfos.Add(new PlayEffectInfo(effectUnit, onEndPlayDel));
			return effectUnit;
		}
		else
		{
			return null;
		}
	}

	public ColorEffectUnit GetColorEffectUnit(string name)
	{
		ColorEffectUnit colorEffectUnit = _effectDataController.GetColorEffectUnit(name);
		if (colorEffectUnit != null)
		{
			return colorEffectUnit;
		}
		else
		{
			// A missing name is logged and null is returned.
			LogManager.LogError("Not found ColorEffectUnit. name : " + name);
			return null;
		}
	}
}
