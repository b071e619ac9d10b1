/*
 * Shows one mission row: SetMission writes the label text, and SetCheck shows the checkmark sprite
 * only when the mission is achieved.
 */
using UnityEngine;

public class MyUIReadyLobbyHeroMissionUnit : MyUI
{
	[SerializeField]
	private UISprite	_checkmarkSprite;
	
	[SerializeField]
	private UILabel		_missionLabel;
	
	public void SetMission(string mission)
	{
		_missionLabel.text = mission;
	}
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
}
