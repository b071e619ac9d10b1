/*
 * Coin pickup drawn from the pool. On enable it plays its start animation, counts itself into its
 * coin group and polls every 0.3 seconds until it is within _actionRange of the camera container
 * on x. It then either swaps itself for another coin type when the character has a double-coin or
 * most-coin condition, or switches to its idle animation and stops polling. On pickup it updates
 * the group count, adds its value plus bonus to the score, plays its obtained animation and
 * effect, and returns itself to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinItem : AItem
{
	[SerializeField]
	private tk2dAnimatedSprite _animatedSprite;
	
	[SerializeField]
	private CoinType _coinType;
	
	[SerializeField]
	private int _coinValue;
	
	[SerializeField]
	private float _actionRange;
	
	[SerializeField]
	private string _initAnimName;
	
	[SerializeField]
	private string _idleAnimName;
	
	[SerializeField]
	private string _obtainedAnimName;
	
	[SerializeField]
	private string _obtainedGroupEffectName;

	/// <summary>
	/// -1 means no group; only ids of 0 or more are counted in PlayInfo.
	/// </summary>
	[SerializeField]
    private int _groupId = -1;

	/// <summary>
	/// Coin types swapped to under the most-coin and double-coin conditions; a type equal to
	/// _coinType skips that swap.
	/// </summary>
	[SerializeField]
	private CoinType _maxCoinType;
	
	[SerializeField]
	private CoinType _doubleCoinType;
	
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
	
	public void ResetGroupId()
	{
		_groupId = -1;
	}

	/// <summary>
	/// Registered only after pickup, so the pool return follows the end of the obtained animation.
	/// </summary>
	private void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
	{
        StartCoroutine(ReturnPoolCoroutine(0));
	}
	
	private void Change(CoinType coinType)
	{
		MyPoolObject poolObject = Play.Instance.PoolManager.GetObject(coinType.ToString());
		CoinItem coin = poolObject.GetComponent<CoinItem>();
		// The new coin gets this group before Enable, so its OnMyEnable adds one to the group
		// count.
		coin.InitGroup(_groupId);
		coin.transform.parent = Transform.parent;
		coin.transform.localPosition = Transform.localPosition;
		coin.IsForceMagnetic = IsForceMagnetic;
		coin.Enable();
		Play.Instance.TileRoot.AddChild(poolObject);
		
		// Takes this coin's share back off, so the group total stays the same after the swap.
		Play.Instance.PlayInfo.SubCoinGroup(_groupId);
		
	}

    protected override void OnMyEnable()
    {
        base.OnMyEnable();
		// animated sprite 를 한번 더 Play 하여 예전 애니메이션을 지우자.
		_animatedSprite.Play(_initAnimName);
		// Cleared so that completing the start animation does not send a reused coin back to the
		// pool.
		_animatedSprite.animationCompleteDelegate = null;
		
		if (0 <= _groupId)
		{
			Play.Instance.PlayInfo.AddCoinGroup(_groupId);
		}
		
		InvokeRepeating("UpdateChangeInvoke", 0.3f, 0.3f);
    }

    protected override void OnMyDisable()
    {
        base.OnMyDisable();
		
		_animatedSprite.animationCompleteDelegate = null;
		_animatedSprite.Stop();
		CancelInvoke("UpdateChangeInvoke");
		
		// Pickup and swap both reset the group id first, so only a coin leaving while still
		// grouped removes its group and breaks the combo.
		if (_groupId != -1)
		{
			Play.Instance.PlayInfo.RemoveCoinGroup(_groupId);
			
			Play.Instance.BreakCoinGroupCombo();
		}
    }
	
	private void UpdateChangeInvoke()
	{
		// Example: _actionRange 20, coin x 215, camera x 200 gives diff 15 <= 20, so the coin acts
		// this tick.
		float diff = Transform.position.x - Play.Instance.MainCameraContainerTransform.position.x;		
		if (diff <= _actionRange)
		{
			Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
			if (null == character)
			{
				return;	
			}
			
			// Double coin is checked first, so it wins when both conditions hold.
			if (_doubleCoinType != _coinType && character.ConditionController.IsDoubleCoin())
			{
				Change(_doubleCoinType);
				ResetGroupId();
				
				// The old coin's group was reset just above, so its disable neither removes the
				// group nor breaks the combo.
				StartCoroutine(ReturnPoolCoroutine(0));
				
				return;
			}
			
			if (_maxCoinType != _coinType && character.ConditionController.IsMostCoin())
			{
				Change(_maxCoinType);
				ResetGroupId();
				
				StartCoroutine(ReturnPoolCoroutine(0));
				
				return;
			}
			
			// No swap is needed: show idle and stop polling for good.
			_animatedSprite.Play(_idleAnimName);
			CancelInvoke("UpdateChangeInvoke");
		}
	}

	protected override void OnMyTriggerEnter(Collider Col)
    {
        if (Col.gameObject.layer == LayerMask.NameToLayer(Common.LayerNameCharacter))
        {
			if (0 <= _groupId)
			{
				
				// SubCoinGroup returns the count left; taking the last coin of a group counts as
				// obtaining the whole group.
				int cnt = Play.Instance.PlayInfo.SubCoinGroup(_groupId);
				if (cnt <= 0)
				{
					Play.Instance.ObtainCoinGroup();
				}
			}
			
			// add is a bonus rate, not an amount: the hero's extra-coin rate plus the combo rate.
			float add = 0;
			Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
			if (HeroType.Normal != character.InfoController.HeroType)
			{
				PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(character.InfoController.CharacterType);
				
				float adds = playHeroData.GetGatchaMoreCoin();
				
				add += adds;
			}
			
			add += Play.Instance.PlayInfo.GetComboBonusRate();
			
			// Example: value 10, hero rate 0.5, combo rate 0.2 gives add 0.7, lastCoin 7, score
			// +17.
			float lastCoin = _coinValue * add;
			
            // The score gets the coin value and its bonus.
            Play.Instance.AddScore(_coinValue + lastCoin);
			
			// Turning off the collider stops a second pickup; disabling the component stops
			// Update, so the magnet no longer moves it.
			collider.enabled = false;
			
			CancelInvoke("UpdateChangeInvoke");
			enabled = false;
			
			_animatedSprite.Play(_obtainedAnimName);
			_animatedSprite.animationCompleteDelegate = OnAnimationComplete;
			
			// Reset so the later disable neither removes the group nor breaks the combo.
			ResetGroupId();
			
			// Coin types not listed in the switch leave the effect name null.
			string greenEffect = null;
			
			switch(_coinType)
			{
			case CoinType.CoinB:
			case CoinType.CoinBS:
				greenEffect = "IngameItem_CoinB";
				break;				
			case CoinType.CoinS:
			case CoinType.CoinSS:
				greenEffect = "IngameItem_CoinS";
				break;				
			case CoinType.CoinG:
			case CoinType.CoinGS:
				greenEffect = "IngameItem_CoinG";
				break;				
			case CoinType.CoinC:
			case CoinType.CoinCS:
				greenEffect = "IngameItem_CoinC";
				break;				
			}
			
			Play.Instance.EffectController.PlayEffect(greenEffect);
			
			// A second pool return is also scheduled three seconds after pickup.
			StartCoroutine(ReturnPoolCoroutine(3));
        }
    }

    /// <summary>
    /// Even with sec 0 the return happens after a yield, not inside the calling method.
    /// </summary>
    private IEnumerator ReturnPoolCoroutine(float sec)
    {
        yield return new WaitForSeconds(sec);
        MyPoolManager.Instance.ReturnObject(GetComponent<MyPoolObject>());
    }
}
