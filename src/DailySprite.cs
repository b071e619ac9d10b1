/*
 * Shows one day of a daily-reward strip. Init resets it to an unchecked, disabled-colored "Day 1 /
 * x1" state, and setDateReward writes the localized day label and the reward count. setActive
 * swaps to the checked mark and enabled colors, and setToday recolors both labels to mark the
 * current day.
 */
using UnityEngine;

public class DailySprite : MonoBehaviour {

    public UILabel _Day;
    public UILabel _Amount;

    public GameObject _EnabledCheck;
    public GameObject _DisabledCheck;

    public Color _DisabledColor;
    public Color _EnabledColor;
    public Color _TodayColor;

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    public void Init(){
        _DisabledCheck.SetActive (true);
        _EnabledCheck.SetActive (false);
        _Day.text = "Day 1";
        _Day.color = _DisabledColor;
        _Amount.text = "x1";
        _Amount.color = _DisabledColor;
    }

    public void setActive(){
        _DisabledCheck.SetActive (false);
        _EnabledCheck.SetActive (true);
        _Day.color = _EnabledColor;
        _Amount.color = _EnabledColor;
    }

    /// <summary>
    /// Changes only the two label colors and leaves the check marks as setActive set them.
    /// </summary>
    public void setToday(){
        _Day.color = _TodayColor;
        _Amount.color = _TodayColor;
    }

    public void setDateReward(int numDay, int numReward){
        string singlelanguage = string.Empty;
        singlelanguage = Localization.Localize ("DAY");
        _Day.text = singlelanguage + " " + numDay.ToString ();
		_Amount.text = "x"+numReward.ToString();
	}
}
