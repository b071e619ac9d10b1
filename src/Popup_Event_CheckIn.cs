/*
 * Check-in event popup. Show derives a day index from the event's goods package ID and casts its
 * parameter, then SetUI writes the event term and result date as yyyy.MM.dd. SetUI then starts a
 * coroutine that marks the day units one at a time. Close advances the popup queue, updates its
 * destroy count and destroys the object; Escape and the cancel button both call it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Carries no data; Show only needs a non-null instance of this type.
/// </summary>
public class Popup_Event_CheckIn_param {
}
public class Popup_Event_CheckIn : MyUIRoot
{
    [SerializeField]
    Popup_Event_CheckIn_DayUnit[]   m_DayUnitList;
    [SerializeField]
    UILabel m_DayTerm;
    [SerializeField]
    UILabel m_DayResult;


    public Popup_Event_CheckIn_param popup_param;

    /// <summary>
    /// Delay in seconds between marking successive days in Coroutine_Show.
    /// </summary>
    public float time_dayCheck  = 0.1f;
    public float time_showToday = 1.0f;

    void Awake()
    {
    }

    public void Show(object param)
    {
        // Never should show when day index = 0
        int dayIndex = MyApplication.Instance.UserInfoManager.GetGameEventInfo().checkInEvent_GoodsPackageID - 1;
        if (dayIndex < 0)
        {
            Close();
        }

        popup_param = param as Popup_Event_CheckIn_param;
        if (popup_param == null)
        {
            LogManager.LogError("Popup_Event_CheckIn_param Casting Error", null);
            return;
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
        if (popup_param != null)
        {
            string dateFormat   = "yyyy.MM.dd";
            string date_from    = MyApplication.Instance.UserInfoManager.GetGameEventInfo().checkineventterm_from.ToString(dateFormat);
            string date_to      = MyApplication.Instance.UserInfoManager.GetGameEventInfo().checkineventterm_to.ToString(dateFormat);

            m_DayTerm.text = date_from + " ~ " + date_to;

            string resultDate = MyApplication.Instance.UserInfoManager.GetGameEventInfo().checkineventresultdate.ToString(dateFormat);

            m_DayResult.text = resultDate;

            StartCoroutine(Coroutine_Show());
        }
    }

    IEnumerator Coroutine_Show()
    {
        int dailyLoginCount = MyApplication.Instance.UserInfoManager.GetUserInfo().DailyLoginCount;
        LogManager.Log(LogLevel.normal, "DailyLoginCount = " + dailyLoginCount.ToString(), null);
        // With zero logins no unit is reset or marked, and the units keep their prefab state.
        if (dailyLoginCount == 0)
        {
            yield break;
        }
        foreach (var unit in m_DayUnitList)
        {
            unit.Init();
        }
        
		// Marks the first dailyLoginCount units, capped at the array length, and passes true only
		// for the last login day. Example: a count of 3 marks units 0 and 1 as past days and unit
		// 2 as today. When the count is larger than the array, no unit is marked as today.
		for (int i = 0; i < dailyLoginCount; i++)
        {
            if (i >= m_DayUnitList.Length)
            {
                break;
            }
			bool _isToday = i == dailyLoginCount - 1;
            m_DayUnitList[i].SetComplete(_isToday);
            yield return new WaitForSeconds(time_dayCheck);
        }
    }
}
