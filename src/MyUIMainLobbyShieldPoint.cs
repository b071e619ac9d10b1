/*
 * Shows the energy count as a row of icons, a label for points beyond the icons, and a countdown
 * to the next point; Awake hides the whole object when energy is disabled.
 */
using UnityEngine;

public class MyUIMainLobbyShieldPoint : MyUI
{
	[SerializeField]
	private GameObject[] _pointObjects;

	[SerializeField]
	private UILabel _surplusPointLabel;

	[SerializeField]
	private UILabel _pointRemainTimeLabel;

	[SerializeField]
	private string _surplusPointTextFormat;

	[SerializeField]
	private string _pointRemainTimeTextFormat;

	private int _point;

	private float _startTime;

	private float _timerTime = 120f;

	public int Point => _point;

	private void Awake()
	{
		if (!MyApplication.Instance.NetworkManager.IsEnergyEnabled())
		{
			base.gameObject.SetActive(false);
		}
	}

	public void SetPoint(int point)
	{
		_point = point;
		for (int i = 0; i < _pointObjects.Length; i++)
		{
			if (point > i)
			{
				_pointObjects[i].SetActive(true);
			}
			else
			{
				_pointObjects[i].SetActive(false);
			}
		}
		// With 5 icons, 7 points turns all five on and shows 2 in the surplus label; 3 points
		// turns on the first three and hides the label.
		int num = point - _pointObjects.Length;
		if (0 < num)
		{
			_surplusPointLabel.text = string.Format(_surplusPointTextFormat, num);
			_surplusPointLabel.enabled = true;
		}
		else
		{
			_surplusPointLabel.enabled = false;
		}
	}

	public void SetPointRemainTime(int sec)
	{
		if (MyApplication.Instance.UserInfoManager.GetUserInfo().HasEnergy >= MyApplication.Instance.UserInfoManager.GetUserInfo().MaxEnergy)
		{
			_pointRemainTimeLabel.text = "MAX";
		}
		else if (sec >= 0)
		{
			_pointRemainTimeLabel.enabled = true;
			// Seconds become minutes and seconds, e.g. 125 shows 2 and 5; a negative value hides
			// the label.
			int num = sec / 60;
			int num2 = sec % 60;
			_pointRemainTimeLabel.text = string.Format(_pointRemainTimeTextFormat, num, num2);
			if (sec == 0 && MyApplication.Instance.UserInfoManager.GetUserInfo().HasEnergy >= MyApplication.Instance.UserInfoManager.GetUserInfo().MaxEnergy)
			{
				_pointRemainTimeLabel.text = "MAX";
			}
		}
		else
		{
			_pointRemainTimeLabel.enabled = false;
		}
	}

	private void Update()
	{
	}

	private void UpdateTime()
	{
		float num = Time.time - _startTime;
		float num2 = _timerTime - num;
		// Each 120-second cycle adds one point and restarts; the remaining time is truncated, so
		// 37.8 seconds shows as 37.
		if (0f >= num2)
		{
			_startTime = Time.time;
			SetPoint(Point + 1);
		}
		SetPointRemainTime((int)num2);
	}
}
