/*
 * Today's check-in reward popup. Show saves the current time as the check-in date, casts its
 * parameter, hides every bonus object and then shows the one picked by the reward group index. A
 * bad parameter or an out-of-range index closes the popup instead.
 */
using UnityEngine;

public class Popup_Event_CheckIn_Today_param
{
    public int param_checkInCount;
    public int param_rewardItemGroupIndex;
}

public class Popup_Event_CheckIn_Today : MyUIRoot {
    public Popup_Event_CheckIn_Today_param popup_param;

    [SerializeField]
    GameObject[] m_BonusList;

    void Awake()
    {
    }

    public void Show(object param)
    {
        // Saved before the parameter is checked, so the date is recorded even when the popup
        // closes at once.
        SaveManager.SetCheckInDate(System.DateTime.Now.ToString());
        popup_param = param as Popup_Event_CheckIn_Today_param;
        if (popup_param == null)
        {
            LogManager.LogError("Popup_Event_CheckIn_Today_param Casting Error", null);
            Close();
            return;
        }

        foreach (var item in m_BonusList)
        {
            item.SetActive(false);
        }
        SetUI();
    }
    void CancelBtn()
    {
        Close();
    }

    public void Close()
    {
        PopupManager.Instance.ShowPopupNext();
		PopupManager.Instance.PopUpDestroyCount();
		Destroy(this.gameObject);
    }

    void Update()
    {
		if(Input.GetKeyDown(KeyCode.Escape) == true)
        {
			Close();
		}
    }

    void SetUI()
    {
        if (popup_param == null)
        {
            LogManager.Log(LogLevel.essential, "CheckIn_Today popup_param is null", null);
            Close();
            return;
        }
        // The group index is 1-based: 1 shows m_BonusList[0], and 0 or a value above the list
        // length logs and closes.
        int indexOfBonusGameObject = popup_param.param_rewardItemGroupIndex - 1;
        if (indexOfBonusGameObject < 0 || indexOfBonusGameObject >= m_BonusList.Length)
        {
            LogManager.Log(LogLevel.essential, "CheckIn_Today count index = " + indexOfBonusGameObject.ToString(), null);
            LogManager.Log(LogLevel.essential, "CheckIn_Today count m_BonusList.Length = " + m_BonusList.Length.ToString(), null);
            Close();
            return;
        }
        m_BonusList[indexOfBonusGameObject].SetActive(true);
    }
}
