using UnityEngine;


/// <summary>
/// One mission line made of a label, a checkbox and a checkmark.
/// </summary>
public class MyUIHeroStoreMissionUnit : MyUI
{
    [SerializeField]
    private UISprite _checkmarkSprite;
    [SerializeField]
    private UISprite _checkboxSprite;
    [SerializeField]
    private UILabel _missionLabel;
    
    
    /// <summary>
    /// 텍스트를 문자열으로 셋팅한다.
    /// </summary>
    /// <param name='mission'>
    /// 문자열.
    /// </param>
    public void SetMission(string mission)
    {
        _missionLabel.text = mission;
    }
    
    /// <summary>
    /// 미션 체크 유무를 참/거짓으로 체크할 수 있습니다.
    /// </summary>
    /// <param name='isMissionAchieved'>
    /// Mission achieved.
    /// </param>
    public void SetCheck(bool isMissionAchieved)
    {
        if (isMissionAchieved)
        {        
            _checkmarkSprite.enabled = true;
        }
        else
        {
            _checkmarkSprite.enabled = false;
        }
    }
    
    public void disable()
    {
        _missionLabel.gameObject.SetActive(false);
        _checkboxSprite.gameObject.SetActive(false);
        _checkmarkSprite.gameObject.SetActive(false);
    }
    
    public void enable()
    {
        _missionLabel.gameObject.SetActive(true);
        _checkboxSprite.gameObject.SetActive(true);
        // This shows the checkmark object, but whether it draws is still set by SetCheck through
        // the sprite's enabled flag.
        _checkmarkSprite.gameObject.SetActive(true);
    }
}
