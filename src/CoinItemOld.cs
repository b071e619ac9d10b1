/*
 * Coin pickup that, on character contact, counts down its coin group, adds its value plus the
 * hero's extra-coin share to the score, and disables itself. Enabling and disabling also switch
 * the component, its collider and its looping animation on or off, and enabling counts the coin
 * into its group when it has one.
 */
using UnityEngine;

public class CoinItemOld : AItem
{
	[SerializeField]
	int _CoinValue;
	
	[SerializeField]
    tk2dAnimatedSprite tk2dAnim;
	
	[SerializeField]
	GameObject _obtainedCoinGroupEffectAsset;

	[SerializeField]
    private int _groupId = -1;
	

    public int GroupId
    {
        get
        {
            return _groupId;
        }
    }
	
	public void InitGroup(int groupId)
	{
		_groupId = groupId;
	}
	
	protected override void OnMyTriggerEnter(Collider Col)
    {
        if (Col.gameObject.layer == LayerMask.NameToLayer(Common.LayerNameCharacter))
        {
			if (0 <= _groupId)
			{
				
				int cnt = Play.Instance.PlayInfo.SubCoinGroup(_groupId);
				if (cnt <= 0)
				{
					Play.Instance.ObtainCoinGroup();
				}
			}
			
			// Example: value 10 and hero rate 0.5 give 10 + 5 = 15 score.
			float add = _CoinValue;
			Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
			if (HeroType.Normal != character.InfoController.HeroType)
			{
				PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(character.InfoController.CharacterType);
				float adds = _CoinValue * playHeroData.GetGatchaMoreCoin();
				add += adds;
			}
			
            Play.Instance.AddScore(add);

            Disable();
        }
    }
	
    protected override void OnMyEnable()
    {
        base.OnMyEnable();
		base.enabled = true;
		base.gameObject.collider.enabled = true;

        // Starts the animation only when it is not already playing, so a running clip is not
        // restarted.
        if(tk2dAnim != null && !tk2dAnim.Playing)
        {
            tk2dAnim.renderer.enabled = true;
            tk2dAnim.Play();
        }
		
		// Only ids of 0 or more are counted; -1 means no group.
		if (0 <= _groupId)
		{
			Play.Instance.PlayInfo.AddCoinGroup(_groupId);
		}
    }

    protected override void OnMyDisable()
    {
        base.OnMyDisable();
		base.enabled = false;
		base.gameObject.collider.enabled = false;

        if(tk2dAnim != null && tk2dAnim.Playing)
        {
            tk2dAnim.Stop();
            tk2dAnim.renderer.enabled = false;
        }		
    }
}
