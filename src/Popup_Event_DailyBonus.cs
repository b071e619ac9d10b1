/*
 * Daily bonus popup built entirely in Awake. Each sprite gets day i+1 and reward _rewards[i], then
 * the login count is folded into a 7-day cycle and that many days are checked. The last checked
 * day is highlighted as today, and its reward is shown in _Amount. Show does nothing.
 */
using UnityEngine;

public class Popup_Event_DailyBonus_param
{
}

public class Popup_Event_DailyBonus : MyUIRoot {
    public Popup_Event_DailyBonus_param popup_param;

    public GameObject[] _DailySprites;
    public int[] _rewards;
    public UILabel _Amount;

	void Awake () 
    {
        // _rewards must be at least as long as _DailySprites, or the indexing throws.
        for (int i = 0; i < _DailySprites.Length; i++)
        {
            _DailySprites [i].GetComponent <DailySprite>().Init();
            _DailySprites [i].GetComponent <DailySprite>().setDateReward((i+1), _rewards[i]);
        }
        int numActive = MyApplication.Instance.UserInfoManager.GetUserInfo().DailyLoginCount;
		// Maps positive counts onto 1..7: 7 gives 7, 8 gives 1, 15 gives 1. A count of 0 gives (-1
		// % 7) + 1 = 0 because the C# remainder keeps the sign, so the check below returns early.
		numActive = (numActive-1) % 7 + 1;

        Debug.Log("The Daily Login Count: " + numActive);
        if (numActive == 0)
            return;
        for (int i = 0; i < numActive; i++)
        {
            if (i >= _DailySprites.Length)
                break;
            _DailySprites [i].GetComponent <DailySprite>().setActive();
            if (i == numActive - 1)
            {
                _DailySprites[i].GetComponent<DailySprite>().setToday();
                _Amount.text = _rewards[i].ToString();
            }
        }
	}

    public void Show(object param)
    {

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
}
