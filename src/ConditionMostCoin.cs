/*
 * A timed condition that brackets a MostCoin gatcha use: Run starts it on Play and End finishes
 * it. The timer only sets the ended flag, so EndUseGatcha waits for an explicit End call.
 */
using UnityEngine;

public class ConditionMostCoin : ACondition
{
    float _duration;
    float _elapsedTime;

	//-----------------------------------------------------------//

    public ConditionMostCoin(float duration)
		: base(ConditionType.MostCoin)
    {
        _duration = duration;
    }

    protected override void OnRun()
    {
		Play.Instance.StartUseGatcha(GatchaType.MostCoin);
		_elapsedTime = 0f;
    }

    protected override void OnEnd()
    {
		Play.Instance.EndUseGatcha(GatchaType.MostCoin);
    }

    protected override void OnMyUpdate()
    {
        if (_duration <= 0f) return; // 지속시간이 0이하면 실행 안함

        if (_elapsedTime >= _duration)
        {
			// Logs the elapsed time, which can exceed the duration by up to one frame.
			Debug.Log(_elapsedTime);
			_isEnded = true;
            return;
        }

        _elapsedTime += Time.deltaTime;
    }

	//-----------------------------------------------------------//
	//-----------------------------------------------------------//


}
