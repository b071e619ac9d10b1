/*
 * Shows the in-game gold count, a run distance drawn one digit per label, and a bonus label that
 * slides in and out with HOTween. The distance counts up in a coroutine that adds 1 every 0.05
 * seconds while the state is StartDistance. StopDistanceInfoView ends that loop on its next check,
 * and InitScoreInfo, run from Start, resets the state, distance, gold and labels. SetCombo tweens
 * the bonus to toPosition. When that tween completes, a pending-combo counter decides whether to
 * tween it back to FromPosition after a delay.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections;
using UnityEngine;

public class MyUIInGameScoreInfo : MyUI
{
	/// <summary>
	/// Lifecycle of the distance counter. Ready and Stop both allow a restart; Start means the
	/// counting coroutine is looping.
	/// </summary>
	private enum InGameUI_State
	{
		ReadyDistance,
		StartDistance,
		StopDistance
	}

	private InGameUI_State state;

	[SerializeField]
	private UILabel _Label_GoldInfo;

	[SerializeField]
	private int _GoldValue;

	[SerializeField]
	private string _GoldTextFormat;

	[SerializeField]
	private Transform _bounusTransform;

	[SerializeField]
	private string _bounsTextFormat;

	[SerializeField]
	private UILabel _BounsValue;

	[SerializeField]
	private Transform toPosition;

	[SerializeField]
	private Transform FromPosition;

	[SerializeField]
	private float _BounsDelayTime;

	[SerializeField]
	private EaseType _inEaseType;

	[SerializeField]
	private EaseType _outEaseType;

	[SerializeField]
	private UILabel[] _Label_DistanceInfo;

	[SerializeField]
	private UILabel _Label_DistanceInfoDot;

	[SerializeField]
	private int _RunDistanceValue;

	[SerializeField]
	private string _DistanceTextFormat;

	private int combos;

	public int GoldValue
	{
		get
		{
			return _GoldValue;
		}
		set
		{
			_GoldValue = value;
			_Label_GoldInfo.text = _GoldValue.ToString();
		}
	}

	public int DistanceValue
	{
		get
		{
			return _RunDistanceValue;
		}
		set
		{
			_RunDistanceValue = value;
			SetDistance(_RunDistanceValue);
		}
	}

	private System.Collections.Generic.List<string> _MyItem = new System.Collections.Generic.List<string>();

	/// <summary>
	/// Digits come from _RunDistanceValue, and label i-1 gets the i-th digit from the right. For
	/// 1234, length is 4: labels 0 to 3 show "4", "3", "2", "1", and the dot label is enabled
	/// because the length exceeds 3.
	/// </summary>
	public void SetDistance(int _Distance)
	{
		int length = _RunDistanceValue.ToString().Length;
		if (length > 3 && !_Label_DistanceInfoDot.enabled)
		{
			_Label_DistanceInfoDot.enabled = true;
		}
		else if (length <= 3 && _Label_DistanceInfoDot.enabled)
		{
			_Label_DistanceInfoDot.enabled = false;
		}
		// The label array needs at least as many entries as there are digits. The counter stops at
		// 999999, which is six digits.
		for (int i = 1; i <= length; i++)
		{
			if (!_Label_DistanceInfo[i - 1].enabled)
			{
				_Label_DistanceInfo[i - 1].enabled = true;
			}
			_Label_DistanceInfo[i - 1].text = _RunDistanceValue.ToString().Substring(length - i, 1);
		}
	}

	public void AutoRunDistanceInfoView()
	{
		// Starting only from Ready or Stop keeps repeated calls from launching a second counting
		// coroutine. The coroutine is started by name, so state.ToString() must match the method
		// name StartDistance.
		if (state == InGameUI_State.ReadyDistance || state == InGameUI_State.StopDistance)
		{
			state = InGameUI_State.StartDistance;
			StartCoroutine(state.ToString());
		}
	}

	private IEnumerator StartDistance()
	{
		do
		{
			// As a do-while, this adds at least 1 even if stop is called right after starting.
			// WaitForSeconds uses scaled time, so counting halts while timeScale is 0.
			DistanceValue++;
			yield return new WaitForSeconds(0.05f);
		}
		while (state == InGameUI_State.StartDistance && DistanceValue < 999999);
	}

	public void StopDistanceInfoView()
	{
		state = InGameUI_State.StopDistance;
	}

	public void InitScoreInfo()
	{
		state = InGameUI_State.ReadyDistance;
		DistanceValue = 0;
		// Six labels are assumed here. Only the units label stays visible, showing "0".
		for (int i = 0; i < 6; i++)
		{
			_Label_DistanceInfo[i].text = "0";
			_Label_DistanceInfo[i].enabled = false;
			if (i == 0)
			{
				_Label_DistanceInfo[i].enabled = true;
			}
		}
		GoldValue = 0;
		_MyItem.Clear();
	}

	private void Start()
	{
		InitScoreInfo();
	}

	public void SetCombo(int _value)
	{
		// combos counts slide-ins whose tweens have not completed. Each call restarts a 1-second
		// tween to toPosition.
		combos++;
		_BounsValue.text = string.Format(_bounsTextFormat, _value);
		Sequence sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(_bounusTransform, 1f, new TweenParms().Prop("localPosition", new Vector3(toPosition.localPosition.x, toPosition.localPosition.y, toPosition.localPosition.z)).Ease(_inEaseType).OnComplete(OnEndFadeOutCoroutine)));
		sequence.Play();
	}

	private void OnEndFadeOutCoroutine()
	{
		MyUIInGameTutorial.ShowTutorial(TutorialType.CoinSet, null);
		// Only the last pending slide-in starts the slide-out, so overlapping combos keep the
		// bonus on screen. Example: two quick calls make combos 2. The first completion sees 2 and
		// only decrements to 1; the second sees 1 and starts OnEndFadeOut.
		if (combos <= 1)
		{
			StartCoroutine("OnEndFadeOut");
		}
		combos--;
	}

	private IEnumerator OnEndFadeOut()
	{
		// Holds the bonus for _BounsDelayTime scaled seconds, then tweens it back over 1 second.
		yield return new WaitForSeconds(_BounsDelayTime);
		Sequence sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(_bounusTransform, 1f, new TweenParms().Prop("localPosition", new Vector3(FromPosition.localPosition.x, FromPosition.localPosition.y, FromPosition.localPosition.z)).Ease(_outEaseType)));
		sequence.Play();
	}
}
