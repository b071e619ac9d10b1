/*
 * Counts down play time in three phases: the base _timeLimit, then the keep-activity bonus, then
 * the per-hero keep bonus from the gatcha data. OnInit reads both bonuses and sums the total.
 * OnEnable and RechargeTime restart from the normal phase and schedule the countdown effect.
 * OnMyUpdate spends the time, starts and ends the KeepHero gatcha around the last phase, and sends
 * TagOutTimeOut when the time runs out.
 */
using UnityEngine;

public class TimeLimitController : AController
{
	private enum State
	{
		none,
		normal,
		keepActivity,
		keepHero,
	};
	[SerializeField]
	private float _timeLimit;
	private float _keepActivityTime;
	private float _keepHeroTime;

	[SerializeField]
	private float _timeLimitEffectDuration = 3f;
	[SerializeField]
	private string _timeLimitEffectName = "TimeCount";

	private float _elapsedTime;
	private float _totalTime;
	private float _currRemainTime;
	private State _state;

	public float GetRemainTimeRate()
	{
		float remainTime = _currRemainTime;
		switch (_state)
		{
			case State.normal:
				remainTime += _keepActivityTime;
				remainTime += _keepHeroTime;
				break;
			case State.keepActivity:
				remainTime += _keepHeroTime;
				break;
		}
		
		// The remaining time counts the current phase plus every phase still ahead. Example: limit
		// 30, activity 10 and hero 5 give a total of 45. In normal with 12 left the rate is (12 +
		// 10 + 5) / 45 = 0.6; in keepHero with 3 left it is 3 / 45.
		return remainTime / _totalTime;
	}

	void ShowCount()
	{
		Owner.EffectController.PlayEffect(_timeLimitEffectName);
	}
	protected override void OnInit()
	{
	    // Without Play.Instance both bonuses stay zero and _totalTime is never set, so it stays at
	    // zero.
	    if (null == Play.Instance)
	        return;
        
		_keepActivityTime = Play.Instance.PlayDataController.GetKeepActivity();
		PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(this.Owner.InfoController.CharacterType);
		
		if (playHeroData != null)
		{				
			_keepHeroTime = playHeroData.GetGatchaKeepHero();
		}

		_totalTime = _timeLimit + _keepActivityTime + _keepHeroTime;
	}

	public void RechargeTime()
	{
		_state = State.normal;
		_currRemainTime = _timeLimit;

		CancelInvoke();
		Owner.EffectController.StopEffect(_timeLimitEffectName);
		// The countdown effect starts _timeLimitEffectDuration seconds before all three phases run
		// out, for example 42 s into a 45 s total with the default 3. CancelInvoke first clears
		// any pending ShowCount so it is not scheduled twice.
		Invoke("ShowCount", _totalTime - _timeLimitEffectDuration);
	}

	protected override void OnEnable()
	{
		_state = State.normal;
		_currRemainTime = _timeLimit;

		CancelInvoke();
		Invoke("ShowCount", _totalTime - _timeLimitEffectDuration);
	}
	protected override void OnDisable()
	{
		CancelInvoke();
	}

	protected override void OnMyUpdate()
	{
		_currRemainTime -= Time.deltaTime;

		// A loop rather than an if, so overshoot carries into the next phase and zero-length
		// phases are passed in the same frame. Example: at -0.02 in normal with an activity bonus
		// of 0, keepActivity leaves -0.02 and the loop goes straight on to keepHero.
		while (_currRemainTime <= 0f)
		{
			switch (_state)
			{
				case State.normal:
					_currRemainTime += _keepActivityTime;
					_state = State.keepActivity;
					break;
				case State.keepActivity:
					_currRemainTime += _keepHeroTime;
					_state = State.keepHero;
					if (0f < _keepHeroTime)
					{
						Play.Instance.StartUseGatcha(GatchaType.KeepHero);
					}
					break;
				case State.keepHero:
					if (0f < _keepHeroTime)
					{
						Play.Instance.EndUseGatcha(GatchaType.KeepHero);
					}
					
					Owner.StateController.Input(StateInputType.TagOutTimeOut, false);
					// _state stays keepHero and the time stays at or below zero, so each later
					// update returns to this case until RechargeTime or OnEnable resets it.
					return;
			}
		}
	}
}
