/*
 * First-time agent choice between two characters, with the left one preselected in Start. Each
 * selection button calls ChangeAgent, which highlights the chosen side and dims the other. OK
 * sends two game-action events and asks UserInfoManager to change the agent. On success it may
 * claim a naming-event reward before loading the common UI scene.
 */
using UnityEngine;
using System.Text;

public class SelectAgent : MonoBehaviour
{

	[SerializeField] private UILabel m_Name_Left;
	[SerializeField] private UILabel m_Name_Right;
	[SerializeField] private UISprite m_Selector_Left;
	[SerializeField] private UISprite m_Selector_Right;	
	[SerializeField] private UISprite m_Button_Left;
	[SerializeField] private UISprite m_Button_Right;
	
	private CharacterType characterType;

	private StringBuilder _sb = new StringBuilder();

	void Start()
	{
		// This sets only the field. The labels and sprites keep their scene look until a button
		// calls ChangeAgent.
		characterType = CharacterType.NickFury;
	}

	private void ChangeAgent(CharacterType type)
	{
		characterType = type;

		// Any type other than the left agent highlights the right side. The chosen side gets full
		// alpha, its selector and "btn_cancel". The other gets half alpha, no selector and
		// "btn_cancel_clicked".
		if (type == CharacterType.NickFury)
		{
			m_Name_Left.color = new Color(1.0f,1.0f,1.0f,1.0f);
			m_Selector_Left.gameObject.SetActive(true);
			m_Button_Left.spriteName = "btn_cancel";

			m_Name_Right.color = new Color(1.0f,1.0f,1.0f,0.5f);
			m_Selector_Right.gameObject.SetActive(false);
			m_Button_Right.spriteName = "btn_cancel_clicked";
		}
		else
		{
			m_Name_Right.color = new Color(1.0f,1.0f,1.0f,1.0f);
			m_Selector_Right.gameObject.SetActive(true);
			m_Button_Right.spriteName = "btn_cancel";

			m_Name_Left.color = new Color(1.0f,1.0f,1.0f,0.5f);
			m_Selector_Left.gameObject.SetActive(false);
			m_Button_Left.spriteName = "btn_cancel_clicked";
		}
	}

	void OnBtnNick()
	{
		this.ChangeAgent(CharacterType.NickFury);
	}

	void OnBtnMaria()
	{
		this.ChangeAgent(CharacterType.MariaHill);
	}

	void OnBtnOk()
	{
		// The shared builder is cleared on each press, so the label is always the prefix plus the
		// enum name.
		_sb.Remove(0, _sb.Length);
		_sb.Append("Character_Create_");
		_sb.Append(characterType.ToString());

		MyApplication.Instance.SendDMOgameAction("character creation", _sb.ToString(), string.Empty, string.Empty);
		MyApplication.Instance.SendDMOgameAction("title", "Account_Create", string.Empty, string.Empty);
		
		MyApplication.Instance.UserInfoManager.ChangeAgent(characterType, EndFirstChangeAgent, EndFirstChangeAgentFailed);
	}

	private void EndFirstChangeAgent()
	{
		var userGameEventInfo = MyApplication.Instance.UserInfoManager.GetGameEventInfo();
		// Inside the naming-event term, the reward is requested first. Outside it, the common UI
		// loads directly.
		if ( userGameEventInfo.CheckDate_namingeventterm() )
		{
			MyApplication.Instance.NetworkManager.Net_NamingEventReward(NamingEventSuccess, NamingEventFailed);
		}
		else
		{
			MyApplication.Instance.LoadLevel(SceneName.UICommon);
		}
	}

	/// <summary>
	/// On failure the player stays on this screen. Only a log entry is written.
	/// </summary>
	private void EndFirstChangeAgentFailed()
	{
		Debug.Log( "EndFirstChangeAgentFailed" );
	}

	private void NamingEventSuccess()
	{			
		MyApplication.Instance.LoadLevel(SceneName.UICommon);
	}

	/// <summary>
	/// A failed reward still moves on to the common UI, just as success does.
	/// </summary>
	private void NamingEventFailed()
	{
		Debug.Log( "NamingEventFailed" );
		MyApplication.Instance.LoadLevel(SceneName.UICommon);
	}
}
