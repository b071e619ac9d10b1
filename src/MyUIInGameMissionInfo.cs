/*
 * Slides a mission banner in and back out with HOTween. The text is set, the mission transform
 * tweens to toPosition over one second, and on completion a coroutine waits _BounsDelayTime before
 * tweening it back to FromPosition. Daily mission text is built from the user's mission info after
 * _ContentDelayTime, and only while fewer than two daily missions have been counted. SetCombo uses
 * the same slide for any text passed in.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MyUIInGameMissionInfo : MyUI {
	
	[SerializeField] private UIPanel _panel;
	[SerializeField] private UILabel _titleLabel;
	[SerializeField] private UILabel _contentsLabel;
	[SerializeField] private Transform toPosition;
	[SerializeField] private Transform FromPosition;
	[SerializeField] private float _BounsDelayTime;
	[SerializeField] private float _ContentDelayTime;
	[SerializeField] private EaseType _inEaseType;
	[SerializeField] private EaseType _outEaseType;
	[SerializeField]
	private Transform _MissionTransform;
	void Start ()	
	{
	}
	
	public void SetTitle(string title)
	{
	}

	public void SetDailyMissionContents(string contents)
	{
		SetCombo(contents);
	}


	public void SetDailyMissionContents()
	{
		SetContentCoroutine();
	}

	protected override void OnMyEnable()
	{
	}
	protected override void OnMyDisable()
	{
	}
	
	void SetCombo(string contents)
	{
		_contentsLabel.text = contents;
		
		Sequence sequence = new Sequence(new SequenceParms());
		// This slide-in matches the one in ContentCoroutine, and its completion starts the
		// slide-out.
		sequence.Append(HOTween.To(_MissionTransform, 1.0f, new TweenParms()
		                           .Prop("localPosition", new Vector3(toPosition.localPosition.x, 
		                                                              toPosition.localPosition.y, 
		                                                              toPosition.localPosition.z ))
		                           .Ease(_inEaseType)
		                           .OnComplete(OnEndFadeOutCoroutine)));
		sequence.Play();
	}


	void SetContentCoroutine()
	{
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		// A count of 0 or 1 shows the banner; 2 or more skips it.
		if(userInfo.MissionInfo.DailyMissionCount < 2)
		{
			StartCoroutine("ContentCoroutine");
		}
	}
	
	IEnumerator ContentCoroutine() 
	{
		// WaitForSeconds uses scaled time, so this wait and the slide-out delay stall while the
		// game is paused with timeScale at zero.
		yield return new WaitForSeconds(_ContentDelayTime);

		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		DailyMissionData missionData = DataManager.GetDailyMissionData((DailyMissionType)userInfo.MissionInfo.DailyMissionCode);
		
		// With no data for the mission code, the label and banner are left unchanged.
		if(missionData == null) { yield break; }
		
		string dailyMissionText = missionData.GetContents();
		// {0} is the mission parameter and {1} is the number of missions left; a count of 1 gives
		// 2 - 1 = 1.
		string mission = string.Format(dailyMissionText, missionData.MissionParam, 2-userInfo.MissionInfo.DailyMissionCount);
		
		_contentsLabel.text = mission;
		
		Sequence sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(_MissionTransform, 1.0f, new TweenParms()
		                           .Prop("localPosition", new Vector3(toPosition.localPosition.x, 
		                                                              toPosition.localPosition.y, 
		                                                              toPosition.localPosition.z ))
		                           .Ease(_inEaseType)
		                           .OnComplete(OnEndFadeOutCoroutine)));
		sequence.Play();
	}

	/// <summary>
	/// Connects the tween's completion callback to a coroutine, so the slide-out can wait a delay
	/// first.
	/// </summary>
	void OnEndFadeOutCoroutine()
	{
		StartCoroutine("OnEndFadeOut");
	}

	IEnumerator OnEndFadeOut()
	{
		yield return new WaitForSeconds(_BounsDelayTime);
		
		Sequence sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(_MissionTransform, 1.0f, new TweenParms()
		                           .Prop("localPosition", new Vector3(FromPosition.localPosition.x, 
		                                                              FromPosition.localPosition.y, 
		                                                              FromPosition.localPosition.z ))
		                           .Ease(_outEaseType)));
		sequence.Play();
	}
}
