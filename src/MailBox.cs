using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton for the gift mail screen; Start fills the list once from the stored mail info.
/// </summary>
public class MailBox : MyUIRoot
{
	/// <summary>
	/// 싱글턴 인스턴스
	/// </summary>
	private static MailBox _instance;
	/// <summary>
	/// 싱글턴 인스턴스 접근을 위한 Getter
	/// </summary>
	public static MailBox Instance { get { return _instance; } }
	
	/// <summary>
	/// 선물 전달 팝업 객체 인스턴스
	/// </summary>
	[SerializeField]
	PopUp_MailBox _MailList;

	/// <summary>
	/// 선물 전달 팝업 객체
	/// </summary>
	[SerializeField]
	GameObject _MailList2;

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		MailListInfoDataInit();
	}

	void OnDestroy()
	{
		_instance = default(MailBox);
	}

	public void MailListInfoDataInit()
	{
		UpdateMailListInfo();
	}

	/// <summary>
	/// 선물 전달 팝업을 보인다.
	/// </summary>
	public void Show_MailList()
	{
		Debug.Log ("Showing mail list popup.");

		MyUICommon.Instance.StartCollider();
		_MailList2.SetActive(true);

		_MailList.Show();
	}

	/// <summary>
	/// Updates the mail list info. 선물 정보를 갱신한다. 컨테이너 UI 컨트롤러(PopUp_MailBox)에 정보 전달하는 역할
	/// </summary>
	public void UpdateMailListInfo()
	{
		Debug.Log ("Commencing UpdateMailListInfo.");

		MailInfo mailInfo = MyApplication.Instance.UserInfoManager.GetMailInfo();
		System.Collections.IEnumerator enumerator = mailInfo.GetUnitInfosEnumerator();
		
		int rank = 0;

		string strTest = "Friend Uid : " + mailInfo.Count() + " - ";

		// Each mail gets the next rank, even one that AddMailListUnit leaves out.
		while (enumerator.MoveNext())
		{
			MailUnitInfo info = (MailUnitInfo)enumerator.Current;

			Debug.Log (string.Format("Added mail element to list at position {0}.", rank));

			_MailList.AddMailListUnit(info, rank);
			rank += 1;
		}

		// The empty notice is shown only when there is no mail at all; mail that is entirely from
		// the player still leaves it hidden.
		if(rank == 0)
		{
			_MailList.SetNoMailInfo(true);
		}
	}
	
	public void OnBtnDisablemailListPopUp()
	{
		MyUICommon.Instance.EndCollider();
		_MailList2.SetActive(false);
	}
}
