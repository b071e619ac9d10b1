/*
 * Keeps the player's client-side data containers and serves requests from lobby, store, ranking,
 * gift, purchase and in-game flows. Each public request first stores the caller's success and
 * failure delegates in a field kept for that kind of request. It then takes one of two routes. The
 * first is a coroutine that builds a view from local data and invokes the stored callback after a
 * 0.1 second wait. The second is a NetworkManager or IABMng call whose completion and failure
 * callbacks are small private methods that forward to the stored delegates; some of these chain a
 * second network call before reporting. Hero and shield lists come from scanning fixed character
 * id ranges, sorting by each CharacterData.Sort and merging in the owned entries from
 * UserInfo.HeroListInfo, while mission progress is turned into a percentage per hero. Every
 * container is created in Awake, so the getters and coroutines depend on Awake having run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// As a MonoBehaviour it must sit on a GameObject. Unity calls Awake when the component loads, and
/// that is where all the data containers below are built. The coroutines started here run on this
/// component, so they stop if the GameObject is disabled or destroyed.
/// </summary>
public class UserInfoManager : MonoBehaviour
{
    [SerializeField]
	private NetworkManager _networkManager = null;

    [SerializeField]
    private bool m_UseWidInfo = false;
    public bool UseWidInfo { get { return m_UseWidInfo; } }

    /// <summary>
    /// Root of the player's data. The hero list, lobby and store views, item list, deck list and
    /// mission info used further down are all reached through this object rather than kept as
    /// separate fields.
    /// </summary>
    private UserInfo _userInfo = null;
	/// <summary>
	/// Holds the ranking units as they are stored. SetRankSortingData reads from it and never
	/// modifies it.
	/// </summary>
	private RankingInfo _rankingInfo = null;
    /// <summary>
    /// Filled only by BloodyRankSortDictionary: each unit of _rankingInfo is copied into it with
    /// Rank set from its position after a descending score sort.
    /// </summary>
    private RankingInfo _rankingSortInfo = null;
	private GiftInfo _giftInfo = null;
	private FriendInfo _friendInfo = null;
	private FriendScore _friendScore = null; 
	private FriendsMemberInfo _friendsMemberInfo = null;
	private MailInfo _mailInfo = null;
	
	private InviteListInfo _inviteListInfo = null;
	/// <summary>
	/// Stays null until RetrieveSocialFriends runs. GetSocialFriends handles the null case by
	/// returning an empty list, so callers never receive null.
	/// </summary>
	private List<SocialFriend> _socialFriends = null;

	/// <summary>
	/// Character ids from 20 through 39 whose CharacterData.LobbyShow is true, ordered by ascending
	/// CharacterData.Sort. The list is cleared and rebuilt on every lobby hero list request.
	/// </summary>
	private List<CharacterType> _LaunchingCharacter = null;
	/// <summary>
	/// Public and written by three builders: the store catalog (all ids 20 to 39), the owned-hero
	/// store list, and GetmyBuyHero. Whichever of them ran last defines the contents, so a reader
	/// must not assume which ordering it holds.
	/// </summary>
	public List<CharacterType> _LaunchingCharacterOfStore = null;	
	
	/// <summary>
	/// Ids 2 through 4 whose LobbyShow is true, ordered by ascending Sort. Rebuilt on each shield
	/// list request.
	/// </summary>
	private List<CharacterType> _LaunchingShieldCharacter = null;

	/// <summary>
	/// Wids from the ranking, ordered by descending score. A Wid's position plus one becomes its
	/// rank in _rankingSortInfo.
	/// </summary>
	private List<int> _SortRankFriends = null;

    private GoodsInfo _goodsInfo = null;    
	public int goodsBonusCash = 0;
	public int gameBonusCash = 0;

	private NoticeInfo _noticeInfo = null;

	private RechargeInfo _rechargeInfo = null;
	private EventRechargeInfo _eventrechargeInfo = null;

	private RewardWeeklyInfo _rewardWeeklyInfo = null;
    private GameEventInfo _gameEventInfo = null;

	// DefaultDelegate
	private DelegateUserInfo _delUserInfo = null;
	/// <summary>
	/// One callback slot per kind of request. A new request of the same kind overwrites its slot,
	/// so if an earlier request of that kind is still pending, its result is delivered to the
	/// newest caller's delegate.
	/// </summary>
	private DelegateRankingInfo _delRankingInfo = null;
	private DelegateHeroListInfo _delHeroListInfo = null;
	private DelegateShieldListInfo _delShieldListInfo = null;
	private DelegateHeroListInfoOfStore _delHeroListInfoOfStore = null;
	private DelegateItemInfo _delItemInfo = null;
	private DelegateGiftInfo _delGiftInfo = null;
	private DelegateFriendInfo _delFriendInfo = null;
	private DelegateFriendsMemeberInfo _delFriendsMemberInfo = null;
	private DelegateHeroStoreDeckInfo _delHeroStoreDeckInfo = null;
	private DelegateHeroStoreDeckInfo _delHeroMainLobbyDeckInfo = null;
	private DelegateMailInfo _delMailInfo = null;

	/// <summary>
	/// _delBuyGoodsInfo and _delOfBuyGoodsInfoFail are shared by the gatcha purchase, the hero list
	/// refresh and the game user info refresh. All three finish through EndBuyGoodsItemOfGatcha or
	/// one of the two shared fail handlers.
	/// </summary>
	private DefaultDelegate _delBuyGoodsInfo = null;
	private DefaultFailedDelegate _delOfBuyGoodsInfoFail;
	private DefaultDelegate _delRefresHeroList = null;

	private DefaultDelegate _delOfBuyHeroGold = null;
	private DefaultFailedDelegate _delOfBuyHeroGoldFail = null;
	private DefaultDelegate _delOfBuyHeroCash = null;
	private DefaultFailedDelegate _delOfBuyHeroGoldCash;

	private DefaultDelegate _DelStartGame = null;
	private DefaultFailedDelegate _DelStartGameFailed;

	private DefaultDelegate _DelItemCount = null;
	private DefaultFailedDelegate _DelItemCountFailed;

	private DefaultDelegate _DelSendEnergyGift = null;
	private DefaultFailedDelegate _DelSendEnergyGiftFailed;

	private DefaultDelegate _DelGiftDeny = null;
	private DefaultFailedDelegate _DelGiftDenyFailed;

	private DefaultDelegate _DelGiftWish = null;
	private DefaultFailedDelegate _DelGiftWishFailed;

	private DelDataReceiveComplete _DelFriendInvite = null;
	private DelDataReceiveFail _DelFriendInviteFailed;

	private DefaultDelegate _DelBuyGold = null;
	private DefaultFailedDelegate _DelBuyGoldFailed;

	private DefaultDelegate _DelBuyShield = null;
	private DefaultFailedDelegate _DelBuyShieldFailed;

	/// <summary>
	/// The recharge and in-app purchase steps use their own delegate types. Only the purchase step
	/// also keeps a cancel callback, matching the three outcomes passed to
	/// IABMng.Net_PurchaseProduct.
	/// </summary>
	private RechargeCashDelegate _DelCheckRechargeCash = null;
	private RechargeCashFailedDelegate _DelCheckRechargeCashFailed;

	private RechargeCashDelegate _DelEndPurchaseComplete = null;
	private RechargeCashFailedDelegate _DelEndPurchaseCompleteFailed;
	private RechargeCashCanceledDelegate _DelEndPurchaseCompleteCanceled;

	private RechargeCashDelegate _DelConsumeProduct = null;
	private RechargeCashFailedDelegate _DelConsumeProductFailed;

	private RechargeCashDelegate _DelEndCheckRechargeCash = null;
	private RechargeCashFailedDelegate _DelEndCheckRechargeCashFailed;
	
	private DefaultDelegate _DelMyShieldReflash = null;
	private DefaultFailedDelegate _DelMyShieldReflashFailed;

	private DefaultDelegate _delBuyHeroDeck = null;
	private DefaultFailedDelegate _delBuyHeroDeckFailed;

	private DefaultDelegate _delSetHeroDeckList = null;
	private DefaultFailedDelegate _delSetHeroDeckListFailed;

	private DefaultDelegate _delInGameEnd = null;
	private DefaultFailedDelegate _delInGameEndFailed;

	private DefaultDelegate _delChangeAgent = null;
	private DefaultFailedDelegate _delChangeAgentFailed;

	private DefaultDelegate _delSendBoast = null;
	private DefaultFailedDelegate _delSendBoastFailed;

	private DefaultDelegate _delGetFriendsGift = null;
	private DefaultFailedDelegate _delGetFriendsGiftFailed;

	private DefaultDelegate _delCheckPing = null;
	private DefaultFailedDelegate _delCheckPingFailed;

	/// <summary>
	/// Creates every container up front, so the getters below return non-null objects and the
	/// coroutines can dereference them without checks. _socialFriends is the only collection left
	/// null here.
	/// </summary>
	private void Awake()
	{
		_userInfo = new UserInfo();
		_rankingInfo = new RankingInfo();
		_rankingSortInfo = new RankingInfo();
		_giftInfo = new GiftInfo();
		_friendInfo = new FriendInfo();
		_friendsMemberInfo = new FriendsMemberInfo();
		_friendScore = new FriendScore();
		_mailInfo = new MailInfo();
		_inviteListInfo = new InviteListInfo();

		_LaunchingCharacter = new List<CharacterType>();
		_LaunchingCharacterOfStore = new List<CharacterType>();
		_LaunchingShieldCharacter = new List<CharacterType>();
		_SortRankFriends = new List<int>();

		_goodsInfo = new GoodsInfo();
		_noticeInfo = new NoticeInfo();

		_rechargeInfo = new RechargeInfo();
		_eventrechargeInfo = new EventRechargeInfo();

		_rewardWeeklyInfo = new RewardWeeklyInfo();

		_gameEventInfo = new GameEventInfo();
    }

	private void Start()
	{
	}

	private void Update()
	{	}

	/// <summary>
	/// This getter and the ones that follow return the live instances. Whatever a caller changes on
	/// them is seen by this manager and by its coroutines, which fill and read the same objects.
	/// </summary>
	public UserInfo GetUserInfo()
	{
		return _userInfo;
	}

	public RankingInfo GetRankingInfo()
	{
		return _rankingInfo;
	}

    public RankingInfo GetRankingSortInfo()
    {
        return _rankingSortInfo;
    }

	public GiftInfo GetGiftInfo()
	{
		return _giftInfo;
	}

	public FriendInfo GetFriendInfo()
	{
		return _friendInfo;
	}

	public FriendScore GetFriendScore()
	{
		return _friendScore;
	}

	/// <summary>
	/// Returns the result of FriendScore.Clone() rather than the live object, for callers that need
	/// a value that later updates to _friendScore will not touch.
	/// </summary>
	public FriendScore GetFriendScoreClone()
	{
		return _friendScore.Clone();
	}

	public FriendsMemberInfo GetFriendsMemberInfo()
	{
		return _friendsMemberInfo;
	}

    public GoodsInfo GetGoodsInfo()
    {
        return _goodsInfo;
    }

	public NoticeInfo GetNoticeInfo()
	{
		return _noticeInfo;
	}
	
	public MailInfo GetMailInfo()
	{
		return _mailInfo;
	}

	public InviteListInfo GetInviteListInfo()
	{
		return _inviteListInfo;
	}

	public RechargeInfo GetRechargeInfo()
	{
		return _rechargeInfo;
	}

	public EventRechargeInfo GetEventRecharge()
	{
		return _eventrechargeInfo;
	}

	public RewardWeeklyInfo GetRewardWeeklyInfo()
	{
		return _rewardWeeklyInfo;
	}

    public GameEventInfo GetGameEventInfo()
    {
        return _gameEventInfo;
    }

	public List<SocialFriend> GetSocialFriends()
	{
		// Builds a new list each time, so a caller can add or remove entries without changing
		// _socialFriends. The SocialFriend objects inside the new list are the same ones
		// _socialFriends holds.
		if(_socialFriends != null)
		{
			return new List<SocialFriend>(_socialFriends);
		}

		return new List<SocialFriend>();
	}

	public List<SocialFriend> GetInvitedList()
	{
		return new List<SocialFriend>();
	}

	/// <summary>
	/// Forwards the provider uid to the live InviteListInfo. It makes no network call and keeps no
	/// callback.
	/// </summary>
	public void AddInviteListInfo(string providerUid)
	{
		GetInviteListInfo().AddInviteListInfo(providerUid);
	}

	/// <summary>
	/// subsequent runs once the retrieval coroutine has finished when social login has completed.
	/// If login has not completed, subsequent runs straight away, inside this same call, and
	/// _socialFriends is left as it was.
	/// </summary>
	public void SetSocialFriendInfo(System.Action subsequent)
	{
		Debug.Log("Initiating social friend retrieval.");

		if (AndroidMng.Instance().SocialLoginComplete)
		{
			StartCoroutine(RetrieveSocialFriends(subsequent));
		}
		else
		{
			Debug.Log("Cannot get Facebook friends unless logged in.");
            subsequent();
		}
	}

	private System.Collections.IEnumerator RetrieveSocialFriends(System.Action subsequent)
	{
		Debug.Log("Retrieving social friends.");

		// The list is replaced before the fetch starts. A GetSocialFriends call made while the
		// fetch is in flight therefore sees only the friends appended so far, not the previous
		// result.
		_socialFriends = new List<SocialFriend>();

		// Yielding on the nested StartCoroutine suspends this coroutine until the Facebook friend
		// coroutine completes. The lambda appends each friend it is handed to the list created
		// above.
		yield return StartCoroutine(AndroidMng.Instance().GetFacebookFriends((List<SocialFriend> friends) =>
		{
			foreach(SocialFriend friend in friends)
			{
				_socialFriends.Add(friend);
			}
		}));

		// Logs how many friends are in the list at this point, after the inner coroutine has
		// finished.
		Debug.Log(string.Format("Populated social friend list with {0} items.", _socialFriends.Count));

		subsequent();
	}

	/// <summary>
	/// The coroutine is started by its string name, which the compiler does not check. Renaming
	/// GetUserInfoFromNetwork therefore requires updating this string. The same applies to every
	/// string-based StartCoroutine call below.
	/// </summary>
	public void GetUserInfo(DelegateUserInfo del)
	{
		_delUserInfo	= del;
		StartCoroutine("GetUserInfoFromNetwork");
	}

	public void GetRankingInfo(DelegateRankingInfo del)
	{
		_delRankingInfo = del;
		StartCoroutine("GetRankingInfoFromNetwork");
	}

	public void GetHeroListInfo(DelegateHeroListInfo del, HeroType heroType)
	{
		_delHeroListInfo = del;

		// This string overload of StartCoroutine passes heroType as the single argument of the
		// named coroutine.
		StartCoroutine("GetHeroListInfoFromNetwork", heroType);
	}

	public void GetShieldListInfo(DelegateShieldListInfo del)
	{
		_delShieldListInfo = del;
		
		StartCoroutine("GetShieldListInfoFromNetwork");
	}

	public void GetHeroListInfoOfStore(DelegateHeroListInfoOfStore del, HeroType heroType)
	{
		_delHeroListInfoOfStore = del;

        StartCoroutine("GetHeroListInfoOfStoreFromNetwork", heroType);
	}

	/// <summary>
	/// Shares _delHeroListInfoOfStore with GetHeroListInfoOfStore. If both are pending at once,
	/// both results go to whichever of the two was called last.
	/// </summary>
	public void GetMyHeroListInfoOfStore(DelegateHeroListInfoOfStore del, HeroType heroType)
	{
		_delHeroListInfoOfStore = del;

		StartCoroutine("GetMyHeroListInfoOfStoreFromNetwork", heroType);
	}

	public void GetItemInfo(DelegateItemInfo del, ItemType itemType)
	{
		_delItemInfo = del;

        StartCoroutine("GetItemInfoFromNetwork", itemType);
	}

	public void GetGiftInfo(DelegateGiftInfo del)
	{
		_delGiftInfo = del;
		StartCoroutine("GetGiftInfoFromNetwork");
	}

	public void GetFriendInfo(DelegateFriendInfo del)
	{
		_delFriendInfo = del;
		StartCoroutine("GetFriendInfoFromNetwork");
	}

	public void GetFriendsMemberInfo(DelegateFriendsMemeberInfo del)
	{
		_delFriendsMemberInfo = del;
		StartCoroutine("GetFriendsMemberInfoFromNetwork");
	}

	/// <summary>
	/// The deck coroutine names are spelled "Dek" and must match the strings exactly, or the
	/// coroutine will not be found.
	/// </summary>
	public void GetHeroStoreDeckInfo(DelegateHeroStoreDeckInfo _del)
	{
		_delHeroStoreDeckInfo = _del;
        StartCoroutine("GetHeroStoreDekInfoFromNetwork");
	}

	public void GetHeroMainlobbyDeckInfo(DelegateHeroStoreDeckInfo _del)
	{
		_delHeroMainLobbyDeckInfo = _del;
        StartCoroutine("GetHeroMainlobbyDekInfoFromNetwork");
	}

	public void GetMailInfo(DelegateMailInfo _del)
	{
		_delMailInfo = _del;
		StartCoroutine("GetMailInfoFromNetwork");
	}

	/// <summary>
	/// Chain: Net_BuyGoods, then on success RefreshHeroList fetches the hero list, then
	/// EndBuyGoodsItemOfGatcha calls _del. A failure at either network step goes to FailReturn,
	/// which calls _delFail only if one was given.
	/// </summary>
	public void GetBuyGoodsInfoFromGatcha(DefaultDelegate _del, DefaultFailedDelegate _delFail, int _goodsIndex, CharacterType _characterType)
	{
		_delBuyGoodsInfo = _del;
		_delOfBuyGoodsInfoFail = _delFail;
		BuyGoodsInfoFromGatcha(_goodsIndex, _characterType);
	}

	/// <summary>
	/// Runs only the hero list step of the gatcha chain and reports through the shared
	/// _delBuyGoodsInfo. The failure slot is not touched, so a failure goes to whatever fail
	/// delegate was last stored by another call.
	/// </summary>
	public void GetRefreshHeroList(DefaultDelegate _del)
	{
		_delBuyGoodsInfo = _del;
		RefreshHeroList();
	}

	/// <summary>
	/// Chain: Net_GameUserInfo, then Net_EnergyInfo, then EndBuyGoodsItemOfGatcha calls _del.
	/// Failure at either step ends in RefreshFailReturn, which invokes _delFail without checking
	/// it, so _delFail must be non-null here.
	/// </summary>
	public void GetRefreshGameUserInfo(DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delBuyGoodsInfo = _del;
		_delOfBuyGoodsInfoFail = _delFail;
		RefreshGameUserInfo();
	}

	/// <summary>
	/// Chain: Net_BuyGoods, then a hero list refresh, then _del. Failure at either step calls
	/// _delFail, which is invoked without a null check.
	/// </summary>
	public void GetBuyGoodsInfoFromHeroGold(int _goodsIndex, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delOfBuyHeroGold = _del;
		_delOfBuyHeroGoldFail = _delFail;
		BuyGoodsInfoFromHeroGold(_goodsIndex);
	}

	public void GetBuyGoodsInfoFromHeroCash(int _goodsIndex, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delOfBuyHeroCash = _del;
		_delOfBuyHeroGoldCash = _delFail;
	}

	/// <summary>
	/// powerUpKits is handed to Net_GameStart unchanged. Exactly one of _del or _delFail is
	/// expected back, through EndStartInGame or EndStartInGameFailed.
	/// </summary>
	public void GetStartInGameInfo(string powerUpKits,DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_DelStartGame = _del;
		_DelStartGameFailed = _delFail;
		StartInGame(powerUpKits);
	}

	public void GetRefreshItemCountInfo(DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_DelItemCount = _del;
		_DelItemCountFailed = _delFail;
		GetItemCountInfo();
	}

	/// <summary>
	/// The receiving Wid goes straight to Net_SendEnergy. The stored delegates are called with no
	/// result data, so a caller must read any changed state from the shared containers.
	/// </summary>
	public void SendEnergyGiftToFriend(int _iRecevieWid, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_DelSendEnergyGift = _del;
		_DelSendEnergyGiftFailed = _delFail;
		SendEnergyGift(_iRecevieWid);
	}

	/// <summary>
	/// agreement is forwarded unchanged to Net_SetGiftDeny. This class does not check its range or
	/// meaning.
	/// </summary>
	public void SetGiftDeny(int agreement, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_DelGiftDeny = _del;
		_DelGiftDenyFailed = _delFail;
		SetGiftDenyForMe(agreement);
	}

	public void SetGiftWish(int iResiveWid, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_DelGiftWish = _del;
		_DelGiftWishFailed = _delFail;
		SetGiftWishToFriends(iResiveWid);
	}

	/// <summary>
	/// Unlike the other requests, this one stores nothing. The caller's delegates are passed
	/// directly to Net_Invite, so concurrent invites each keep their own callbacks.
	/// </summary>
	public void SetFriendInviteInfo(string iProviderUid, DelDataReceiveComplete _del, DelDataReceiveFail _delFail)
	{
		MyApplication.Instance.NetworkManager.Net_Invite(iProviderUid, _del, _delFail);
	}

	/// <summary>
	/// A single step: Net_BuyGoods with 0 as its second argument, reporting straight to _del or
	/// _delFail.
	/// </summary>
	public void GetBuyGoodsGold(int goodsIndex, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_DelBuyGold = _del;
		_DelBuyGoldFailed = _delFail;
		GetBuyGold(goodsIndex);
	}

	/// <summary>
	/// Chain: Net_BuyGoods, then Net_EnergyInfo, then _del. A failure at either step calls
	/// _delFail.
	/// </summary>
	public void GetBuyGoodsShield(int goodsIndex, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_DelBuyShield = _del;
		_DelBuyShieldFailed = _delFail;
		GetBuyShield(goodsIndex);
	}

	public void GetCheckRechargeCashInfo(int iProductID, RechargeCashDelegate _del, RechargeCashFailedDelegate _delFail)
	{
		_DelCheckRechargeCash = _del;
		_DelCheckRechargeCashFailed = _delFail;
		GetCheckRechargeCash(iProductID);
	}

	/// <summary>
	/// In the Unity editor the store is skipped and _del is called at once. On a device, IABMng
	/// reports completion, failure or cancel to the matching stored delegate.
	/// </summary>
	public void GetPurchaseProductInfo(string m_strPGProductCode, RechargeCashDelegate _del, RechargeCashFailedDelegate _delFail, RechargeCashCanceledDelegate _delCanceled)
	{
		_DelEndPurchaseComplete = _del;
		_DelEndPurchaseCompleteFailed = _delFail;
		_DelEndPurchaseCompleteCanceled = _delCanceled;
		GetPurchaseProduct(m_strPGProductCode);
	}

	/// <summary>
	/// Stores the consume callbacks and consumes the product code. The editor bypass inside
	/// GetConsumeProduct applies here as well.
	/// </summary>
	public void GetEndPurchaseComplete(string m_strPGProductCode, RechargeCashDelegate _del, RechargeCashFailedDelegate _delFail)
	{
		_DelConsumeProduct = _del;
		_DelConsumeProductFailed = _delFail;
		GetConsumeProduct(m_strPGProductCode);
	}

	/// <summary>
	/// Full form: every argument is forwarded unchanged to Net_Recharge, and the result is reported
	/// to _del or _delFail.
	/// </summary>
	public void GetEndCheckRechargeCashInfo(int iSid, int iChargeMoney, float iPayMoney, string oid, string pid, string time, string strOriginalJSon, string strSignature, RechargeCashDelegate _del, RechargeCashFailedDelegate _delFail)
	{
		_DelEndCheckRechargeCash = _del;
		_DelEndCheckRechargeCashFailed = _delFail;
		GetEndCheckRechargeCash(iSid, iChargeMoney, iPayMoney, oid, pid, time, strOriginalJSon, strSignature);
	}

	/// <summary>
	/// Overload without time and signature. It forwards string.Empty in those two positions and
	/// otherwise behaves like the full form.
	/// </summary>
	public void GetEndCheckRechargeCashInfo(int iSid, int iChargeMoney, float iPayMoney, string oid, string pid, string strOriginalJSon, RechargeCashDelegate _del, RechargeCashFailedDelegate _delFail)
	{
		_DelEndCheckRechargeCash = _del;
		_DelEndCheckRechargeCashFailed = _delFail;
		GetEndCheckRechargeCash(iSid, iChargeMoney, iPayMoney, oid, pid, string.Empty ,strOriginalJSon, string.Empty);
	}

	public void GetMyShieldReflashInfo(DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_DelMyShieldReflash = _del;
		_DelMyShieldReflashFailed = _delFail;
		GetMyShieldReflash();
	}

	/// <summary>
	/// Chain: Net_BuyGoods, then Net_GetHeroDeck to reload the decks, then _del. A failure at
	/// either step calls _delFail.
	/// </summary>
	public void GetBuyGoodsInfoFromHeroDeck(int _goodsIndex, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delBuyHeroDeck = _del;
		_delBuyHeroDeckFailed = _delFail;
		GetBuyGoodsHeroDeck(_goodsIndex);
	}

	public void SetHeroDeckListInfo(DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delSetHeroDeckList = _del;
		_delSetHeroDeckListFailed = _delFail;
		SetHeroDeckList();
	}

	/// <summary>
	/// Chain: Net_GameEnd, then Net_GetMission, then _del. A failure at either step calls _delFail.
	/// </summary>
	public void SetInGameEnd(DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delInGameEnd = _del;
		_delInGameEndFailed = _delFail;
		SetInGameEndInfo();
	}

	public void ChangeAgent(CharacterType _type, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delChangeAgent = _del;
		_delChangeAgentFailed = _delFail;
		ChangeAgentdInfo(_type);	
	}

	public void SendBoast(DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delSendBoast = _del;
		_delSendBoastFailed = _delFail;
		SendBoastInfo();
	}

	public void GetFriendsGift(int _Sequence, DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delGetFriendsGift = _del;
		_delGetFriendsGiftFailed = _delFail;
		GetFriendsGiftInfo(_Sequence);
	}

	/// <summary>
	/// Success and failure of Net_InternetCheck map directly to _del and _delFail. No data is
	/// stored here.
	/// </summary>
	public void CheckInterntPing(DefaultDelegate _del, DefaultFailedDelegate _delFail)
	{
		_delCheckPing = _del;
		_delCheckPingFailed = _delFail;
		GetIntenetPing();
	}

	/// <summary>
	/// Returns the cached _userInfo without any network traffic. Because of the WaitForSeconds
	/// before the call, the delegate always runs on a later frame, never inside GetUserInfo itself.
	/// The same holds for every other coroutine that yields before invoking its delegate.
	/// </summary>
	private System.Collections.IEnumerator GetUserInfoFromNetwork()
	{
		yield return new WaitForSeconds(0.1f);

		_delUserInfo(_userInfo);
	}

	private System.Collections.IEnumerator GetRankingInfoFromNetwork()
	{
		yield return new WaitForSeconds(0.1f);
		
		_delRankingInfo(_rankingInfo);
	}        

	private System.Collections.IEnumerator GetHeroListInfoFromNetwork(HeroType heroType)
	{
		// Rebuilds _LaunchingCharacter first, so the list reflects the current LobbyShow flags and
		// Sort values.
		GetLaunchingCharacterData();
		
		MyUIHeroListInfoForLobby heroListInfo = _userInfo.MyUIHeroListInfoForLobby;
		// UserInfo keeps one lobby view object, and it is cleared and refilled here. A reference
		// kept from an earlier callback will therefore show the new contents.
		heroListInfo.ClearHeroCharacterInfoDic();
		
		HeroListInfo listInfo = _userInfo.HeroListInfo;

		// For each sorted entry j, the inner loop scans ids 20 to 39 to find the matching id.
		// Since _LaunchingCharacter only holds ids from that range, each entry is matched exactly
		// once, and the list order decides the insertion order.
		for(int j = 0; j < _LaunchingCharacter.Count; j ++)
		{
			for(int i = 20; i < 40; i ++)
			{
				if(i == (int)_LaunchingCharacter[j])
				{
					CharacterData cdData = DataManager.GetCharacterData((CharacterType)i);
					
					// HeroType.none means no filter. Otherwise heroes of another type are skipped,
					// but the index still comes from j. A filtered list can therefore have gaps,
					// for example positions 0, 3 and 7.
					if(heroType != HeroType.none && heroType != cdData.HeroType)
					{
						continue;
					}

					// A placeholder carrying only the id and sort position is always added. If the
					// player owns the hero, it is swapped for a clone of the owned entry, and the
					// index is applied again because the clone carries its own.
					HeroCharacterInfo info = new HeroCharacterInfo();
					int index = j;
					
					info.HeroID = (CharacterType)i;
					info.Index = index;
					
					heroListInfo.AddHeroCharacterInfo(info);
					
					if(true == listInfo.IsHeroCharacterInfo((CharacterType)i))
					{
						heroListInfo.ChanageCharacterInfo(listInfo.GetHeroCharacterInfoClone((CharacterType)i));

						heroListInfo.SetIndex(index, (CharacterType)i);
					}
				}
			}
		}
		
		yield return new WaitForSeconds(0.1f);
		_delHeroListInfo(heroListInfo);
	}

	/// <summary>
	/// Collects ids 20 to 39 whose LobbyShow is true, keyed by id with Sort as the value, then
	/// sorts them into _LaunchingCharacter.
	/// </summary>
	public void GetLaunchingCharacterData()
	{
		_LaunchingCharacter.Clear();
		Dictionary<int, int> bloodydata = new Dictionary<int, int>();
		
		for(int i = 20 ; i < 40; i ++)
		{
			CharacterData cdData = DataManager.GetCharacterData((CharacterType)i);
			
			if(false == cdData.LobbyShow)
			{
				continue;
			}
			

			// Keys come from the loop counter, so they never repeat and Dictionary.Add cannot
			// throw here.
			bloodydata.Add(i, cdData.Sort);
		}
		
		BloodySortDictionary( bloodydata );
	}

	public void BloodySortDictionary( Dictionary<int,int> bloodydata )
	{
		// The dictionary entries are copied to a list so they can be sorted by value.
		List<KeyValuePair<int,int>> list = new List<KeyValuePair<int, int>>(bloodydata);
		
		// List.Sort is not stable, so characters sharing a Sort value may come out in either
		// order.
		list.Sort( delegate(KeyValuePair<int,int> firstPair, KeyValuePair<int,int> nextPair)
				  {
					// Ascending by Sort. Example: entries {21:3, 20:1, 25:2} produce the order 20,
					// 25, 21.
					return firstPair.Value.CompareTo(nextPair.Value);
				  }
				  );
		
		// Appends to _LaunchingCharacter rather than replacing it. The caller must have cleared
		// the list, as GetLaunchingCharacterData does.
		foreach(KeyValuePair<int,int> pair in list)
		{				
			_LaunchingCharacter.Add((CharacterType)pair.Key);
		}
	}

	/// <summary>
	/// Same build as the lobby hero list, but over ids 2 to 4 and the shield view held by UserInfo,
	/// with no type filter parameter.
	/// </summary>
	private System.Collections.IEnumerator GetShieldListInfoFromNetwork()
	{
		GetLaunchingShieldCharacterData();
		
		MyUIShieldListInfoForLobby heroListInfo = _userInfo.MyUIShieldListInfoForLobby;
		heroListInfo.ClearHeroCharacterInfoDic();
		
		HeroListInfo listInfo = _userInfo.HeroListInfo;

		for(int j = 0; j < _LaunchingShieldCharacter.Count; j ++)
		{
			for(int i = 2; i <= 4; i ++)
			{
				if(i == (int)_LaunchingShieldCharacter[j])
				{
					CharacterData cdData = DataManager.GetCharacterData((CharacterType)i);
					
					// Only characters whose HeroType is none are kept. Any id in 2 to 4 with a
					// hero type is skipped, while its sort position j is still used up.
					if(HeroType.none != cdData.HeroType)
					{
						continue;
					}

					HeroCharacterInfo info = new HeroCharacterInfo();
					int index = j;
					
					info.HeroID = (CharacterType)i;
					info.Index = index;
					
					heroListInfo.AddHeroCharacterInfo(info);
					
					if(true == listInfo.IsHeroCharacterInfo((CharacterType)i))
					{
						heroListInfo.ChanageCharacterInfo(listInfo.GetHeroCharacterInfoClone((CharacterType)i));

						heroListInfo.SetIndex(index, (CharacterType)i);
					}
				}
			}
		}
		
		yield return new WaitForSeconds(0.1f);
		_delShieldListInfo(heroListInfo);
	}
	
	/// <summary>
	/// Fills _LaunchingShieldCharacter from ids 2 to 4 with LobbyShow set, ordered by Sort, using
	/// the same dictionary sort as the hero list.
	/// </summary>
	public void GetLaunchingShieldCharacterData()
	{
		_LaunchingShieldCharacter.Clear();
		Dictionary<int, int> bloodydata = new Dictionary<int, int>();
		
		for(int i = 2 ; i <= 4; i ++)
		{
			CharacterData cdData = DataManager.GetCharacterData((CharacterType)i);
			
			if(false == cdData.LobbyShow)
			{
				continue;
			}
			
			bloodydata.Add(i, cdData.Sort);
		}
		
		BloodyShieldSortDictionary( bloodydata );
	}
	
	/// <summary>
	/// Same ascending Sort ordering as BloodySortDictionary, appending to
	/// _LaunchingShieldCharacter, which GetLaunchingShieldCharacterData clears first.
	/// </summary>
	public void BloodyShieldSortDictionary( Dictionary<int,int> bloodydata )
	{
		List<KeyValuePair<int,int>> list = new List<KeyValuePair<int, int>>(bloodydata);
		
		list.Sort( delegate(KeyValuePair<int,int> firstPair, KeyValuePair<int,int> nextPair)
				  {
					return firstPair.Value.CompareTo(nextPair.Value);
				  }
				  );
		
		foreach(KeyValuePair<int,int> pair in list)
		{				
			_LaunchingShieldCharacter.Add((CharacterType)pair.Key);
		}
	}

	/// <summary>
	/// Lists only owned heroes, ordered by Sort. Each entry is a clone from HeroListInfo whose
	/// index is its sort position, so there are no placeholders for unowned heroes.
	/// </summary>
	private System.Collections.IEnumerator GetMyHeroListInfoOfStoreFromNetwork(HeroType heroType)
	{
		
		GetLaunchingMyCharacterDataOfStore();
		
		MyUIHeroListInfoForStore heroListInfo = _userInfo.MyUIHeroListInfoForStore;
		heroListInfo.ClearHeroCharacterInfoDic();
		
		HeroListInfo listInfo = _userInfo.HeroListInfo;

		for(int i = 0; i < _LaunchingCharacterOfStore.Count; i ++)
		{
			// The cloned entry is added first and its index is set afterwards. The order index i
			// matches the sorted list, so the first owned hero gets 0.
			heroListInfo.AddHeroCharacterInfo(listInfo.GetHeroCharacterInfoClone(_LaunchingCharacterOfStore[i]));

			heroListInfo.SetIndex(i, _LaunchingCharacterOfStore[i]);
		}

		yield return new WaitForSeconds(0.1f);
		// The callback is null-checked here and in the store catalog coroutine, unlike most other
		// coroutines in this class.
		if(null != _delHeroListInfoOfStore)
		{
			_delHeroListInfoOfStore(heroListInfo);
		}
	}

	/// <summary>
	/// Walks the owned-hero dictionary and skips ids 5 through 19. Every other owned id, including
	/// ones outside 20 to 39, is sorted into _LaunchingCharacterOfStore.
	/// </summary>
	public void GetLaunchingMyCharacterDataOfStore()
	{
		_LaunchingCharacterOfStore.Clear();
		Dictionary<int, int> bloodydata = new Dictionary<int, int>();
		
		System.Collections.IEnumerator en = _userInfo.HeroListInfo.GetHeroCharacterInfoDicEnumerator();

		while( en.MoveNext() )
		{
			// The enumerator is untyped, so each Current is cast back to the dictionary's
			// KeyValuePair before use.
			KeyValuePair<CharacterType, HeroCharacterInfo> pair = (KeyValuePair<CharacterType, HeroCharacterInfo>)en.Current;
			HeroCharacterInfo info = (HeroCharacterInfo)pair.Value;

			if((int)info.HeroID >= 5 && (int)info.HeroID <= 19)
			{
				continue;
			}

			CharacterData cdData = DataManager.GetCharacterData(info.HeroID);

			// Keyed by HeroID. Two owned entries reporting the same HeroID would make
			// Dictionary.Add throw ArgumentException.
			bloodydata.Add((int)info.HeroID, cdData.Sort);
		}
		
		BloodySortDictionaryOfStore( bloodydata );
	}

	/// <summary>
	/// Store catalog: every id 20 to 39 appears, with owned ones replaced by clones of the owned
	/// entries. Indexes are sort positions, so a heroType filter leaves gaps as in the lobby list.
	/// </summary>
	private System.Collections.IEnumerator GetHeroListInfoOfStoreFromNetwork(HeroType heroType)
	{
		GetLaunchingCharacterDataOfStore();
		
		MyUIHeroListInfoForStore heroListInfo = _userInfo.MyUIHeroListInfoForStore;
		heroListInfo.ClearHeroCharacterInfoDic();
		
		HeroListInfo listInfo = _userInfo.HeroListInfo;
		
		for(int j = 0; j < _LaunchingCharacterOfStore.Count; j ++)
		{
			for(int i = 20; i < 40; i ++)
			{
				if(i == (int)_LaunchingCharacterOfStore[j])
				{
					CharacterData cdData = DataManager.GetCharacterData((CharacterType)i);
					
					if(heroType != HeroType.none && heroType != cdData.HeroType)
					{
						continue;
					}

					HeroCharacterInfo info = new HeroCharacterInfo();
					int index = j;
					
					info.HeroID = (CharacterType)i;
					info.Index = index;
					
					heroListInfo.AddHeroCharacterInfo(info);
					
					if(true == listInfo.IsHeroCharacterInfo((CharacterType)i))
					{
						heroListInfo.ChanageCharacterInfo(listInfo.GetHeroCharacterInfoClone((CharacterType)i));
						heroListInfo.SetIndex(index, (CharacterType)i);
					}
				}
			}
		}
		
		yield return new WaitForSeconds(0.1f);
		if(null != _delHeroListInfoOfStore)
		{
			_delHeroListInfoOfStore(heroListInfo);
		}
	}

	/// <summary>
	/// Unlike the lobby version, this does not check LobbyShow. All twenty ids from 20 to 39 are
	/// always sorted in.
	/// </summary>
	public void GetLaunchingCharacterDataOfStore()
	{
		_LaunchingCharacterOfStore.Clear();
		Dictionary<int, int> bloodydata = new Dictionary<int, int>();
		
		for(int i = 20 ; i < 40; i ++)
		{
			CharacterData cdData = DataManager.GetCharacterData((CharacterType)i);
			
			bloodydata.Add(i, cdData.Sort);
		}
		
		BloodySortDictionaryOfStore( bloodydata );
	}
	
	/// <summary>
	/// Ascending Sort into _LaunchingCharacterOfStore. Both store builders clear the list before
	/// calling this.
	/// </summary>
	public void BloodySortDictionaryOfStore( Dictionary<int,int> bloodydata )
	{
		List<KeyValuePair<int,int>> list = new List<KeyValuePair<int, int>>(bloodydata);
		
		list.Sort( delegate(KeyValuePair<int,int> firstPair, KeyValuePair<int,int> nextPair)
				  {
					return firstPair.Value.CompareTo(nextPair.Value);
				  }
				  );
		
		foreach(KeyValuePair<int,int> pair in list)
		{				
			_LaunchingCharacterOfStore.Add((CharacterType)pair.Key);
		}
	}

	/// <summary>
	/// Reads the ranking through MyApplication.Instance.UserInfoManager rather than this instance.
	/// The sorted result is written to that manager's sort info.
	/// </summary>
	public void SetRankSortingData()
	{
		_SortRankFriends.Clear();

		RankingInfo info =  MyApplication.Instance.UserInfoManager.GetRankingInfo();
		Dictionary<int, int> bloodydata = new Dictionary<int, int>();

		System.Collections.IEnumerator en = info.GetUnitInfosEnumerator();
		
		while( en.MoveNext() )
		{
			RankingUnitInfo pair = (RankingUnitInfo)en.Current;
			// Keyed by Wid. A ranking containing the same Wid twice makes Dictionary.Add throw
			// ArgumentException, and _rankingSortInfo is then left as it was.
			bloodydata.Add(pair.Wid, pair.Score);	
		}

		BloodyRankSortDictionary( bloodydata );
	}

	public void BloodyRankSortDictionary( Dictionary<int,int> bloodydata )
	{
		List<KeyValuePair<int,int>> list = new List<KeyValuePair<int, int>>(bloodydata);
		
		list.Sort( delegate(KeyValuePair<int,int> firstPair, KeyValuePair<int,int> nextPair)
		          {
			// The negated CompareTo sorts by descending score. int.CompareTo returns -1, 0 or 1,
			// so the negation cannot overflow. Example: scores {7:500, 9:900, 4:700} give Wids 9,
			// 4, 7.
			return -firstPair.Value.CompareTo(nextPair.Value);
		}
		);
		
		foreach(KeyValuePair<int,int> pair in list)
		{				
			_SortRankFriends.Add(pair.Key);
		}

		RankingInfo ri =  MyApplication.Instance.UserInfoManager.GetRankingInfo();
		RankingInfo rni =  MyApplication.Instance.UserInfoManager.GetRankingSortInfo();
		
		// The sort info is emptied before refilling, so calling this again never leaves stale or
		// duplicate entries.
		rni.ClearRankingUnitInfos();

		// For each sorted Wid, every unit is scanned again, which takes n squared steps for n
		// units. Each unit matches once, because the Wids were unique enough to survive the
		// dictionary.
		for(int j = 0; j < _SortRankFriends.Count; j ++)
		{
			System.Collections.IEnumerator en = ri.GetUnitInfosEnumerator();
			
			while( en.MoveNext() )
			{
				RankingUnitInfo pair = (RankingUnitInfo)en.Current;
				
				Debug.Log(" unit.Wid : " + pair.Wid);
				if(_SortRankFriends[j] == pair.Wid)
				{
					// A fresh RankingUnitInfo is filled field by field, so later edits to the
					// sorted copy do not touch the source unit.
					RankingUnitInfo ruinfo = new RankingUnitInfo();
					
					// Rank is the one-based position after the sort. Equal scores still get
					// distinct consecutive ranks, in whatever order the unstable sort left them.
					ruinfo.Rank = j + 1;
					ruinfo.Wid = pair.Wid;
					ruinfo.Score = pair.Score;
					ruinfo.Distance = pair.Distance;
					ruinfo.ProviderUid = pair.ProviderUid;
					ruinfo.NextSendEnergy = pair.NextSendEnergy;
					ruinfo.GiftDeny = pair.GiftDeny;
					ruinfo.InviteDeny = pair.InviteDeny;

					rni.AddRankingUnitInfo(ruinfo);
				}
			}
		}
	}

	/// <summary>
	/// Increments the local count of itemType by one after the delay and returns the updated
	/// ItemInfo. No server call is made.
	/// </summary>
	private System.Collections.IEnumerator GetItemInfoFromNetwork(ItemType itemType)
	{
		yield return new WaitForSeconds(0.1f);

		ItemInfo itemInfo = null;

		// A missing item is added with amount 1. An existing one is replaced by a new ItemInfo
		// with its amount plus one, so amount 3 becomes 4.
		if(null == _userInfo.ItemListInfo.GetItemInfo(itemType))
		{
			_userInfo.ItemListInfo.AddItemInfo(new ItemInfo(itemType, 1));
		}
		else
		{
			int amount = 0;
			amount = _userInfo.ItemListInfo.GetItemInfo(itemType).Amount;
			_userInfo.ItemListInfo.ReplaceItemInfo(new ItemInfo(itemType, amount + 1));
		}

		itemInfo = _userInfo.ItemListInfo.GetItemInfo(itemType);

		_delItemInfo(itemInfo);
	}

	/// <summary>
	/// Rebuilds the gift list with ten generated entries, named "name 1" to "name 10", instead of
	/// fetching them.
	/// </summary>
	private System.Collections.IEnumerator GetGiftInfoFromNetwork()
	{
		_giftInfo.ClearGiftInfo();
		
		int myIndex = Common.RandomInt(10);
		int giveIndex = Common.RandomInt(10);
		int wishIndex = Common.RandomInt(10);
		
		for(int i = 0; i < 10; i++)
		{
			// Give and wish default to true and are cleared only at the entry whose index matches
			// the random index. isMe is set only where i equals myIndex.
			bool isMe = false;
			bool isGive = true;
			bool isWish = true;
			
			if(i == myIndex) isMe = true;
			if(i == giveIndex) isGive = false;
			if(i == wishIndex) isWish = false;
			
			int rank = i + 1;
			string name = "name " + (i + 1);
			
			GiftUnitInfo info = new GiftUnitInfo(isMe, isGive, isWish, name);
			
			_giftInfo.AddGiftInfo(info);
		}
		
		// The wait comes after the list is filled. GetGiftInfo therefore returns with the list
		// already rebuilt, and the callback fires later.
		yield return new WaitForSeconds(0.1f);		
		_delGiftInfo(_giftInfo);
	}

	private System.Collections.IEnumerator GetFriendInfoFromNetwork()
	{			
		yield return new WaitForSeconds(0.1f);		
		_delFriendInfo(_friendInfo);
	}	

	private System.Collections.IEnumerator GetFriendsMemberInfoFromNetwork()
	{
		yield return new WaitForSeconds(0.1f);
		_delFriendsMemberInfo(_friendsMemberInfo);
	}

	private System.Collections.IEnumerator GetHeroStoreDekInfoFromNetwork()
	{
		yield return new WaitForSeconds(0.1f);
		// Both deck requests return the same DeckListInfo instance. They differ only in which
		// stored delegate receives it.
		_delHeroStoreDeckInfo(_userInfo.DeckListInfo);
	}

	private System.Collections.IEnumerator GetHeroMainlobbyDekInfoFromNetwork()
	{
		yield return new WaitForSeconds(0.1f);
		_delHeroMainLobbyDeckInfo(_userInfo.DeckListInfo);
	}

	private System.Collections.IEnumerator GetMailInfoFromNetwork()
	{
		yield return new WaitForSeconds(0.1f);
		_delMailInfo(_mailInfo);
	}

	/// <summary>
	/// Returns true when the number of owned, buyable heroes equals the number of buyable heroes in
	/// the ids 20 to 39 catalog. Both counts skip Agent, NickFury and MariaHill. Example: 12
	/// buyable in the catalog and 12 owned gives true, while 11 owned gives false.
	/// </summary>
	public bool IsPurchasedBuyAllHeros()
	{
		bool resultState = false;
		int myBuyHeroCount = 0;
		int myBuyableCount = 0;

		// GetmyBuyHero rebuilds _LaunchingCharacterOfStore as a side effect, which replaces any
		// store list order left by an earlier request.
		MyUIHeroListInfoForReadyLobby myuiHeroListInfoForReadyLobby = GetmyBuyHero();
		
		System.Collections.IEnumerator e = myuiHeroListInfoForReadyLobby.GetHeroCharacterInfoDicEnumerator();
		while(e.MoveNext())
		{
			KeyValuePair<CharacterType, HeroCharacterInfo> pair = (KeyValuePair<CharacterType, HeroCharacterInfo>)e.Current;
			HeroCharacterInfo info = (HeroCharacterInfo)pair.Value;

			if( info.HeroID == CharacterType.Agent ) continue;
			if( info.HeroID == CharacterType.NickFury ) continue;
			if( info.HeroID == CharacterType.MariaHill ) continue;

			CharacterData cdData = DataManager.GetCharacterData(info.HeroID);

			// Heroes whose CharacterData.Buyable is false are left out of both counts, so owning
			// them never changes the result.
			if(false == cdData.Buyable) continue;

			myBuyHeroCount++;
		}

		MyUIHeroListInfoForStore myuiHeroListInfoForStore = GetmyBuyable();

		System.Collections.IEnumerator f = myuiHeroListInfoForStore.GetHeroCharacterInfoDicEnumerator();
		while(f.MoveNext())
		{
			KeyValuePair<CharacterType, HeroCharacterInfo> pair = (KeyValuePair<CharacterType, HeroCharacterInfo>)f.Current;
			HeroCharacterInfo info = (HeroCharacterInfo)pair.Value;

			if( info.HeroID == CharacterType.Agent ) continue;
			if( info.HeroID == CharacterType.NickFury ) continue;
			if( info.HeroID == CharacterType.MariaHill ) continue;

			CharacterData cdData = DataManager.GetCharacterData(info.HeroID);

			if(false == cdData.Buyable) continue;

			myBuyableCount++;
		}

		// An exact equality test. If the owned count exceeds the catalog count, the result is
		// false too.
		if(myBuyHeroCount == myBuyableCount) resultState = true;

		return resultState;
	}

	/// <summary>
	/// Uses the same owned-hero walk and exclusions as the first half of IsPurchasedBuyAllHeros.
	/// </summary>
	public int GetMyHeroCount()
	{
		int nResult = 0;

		MyUIHeroListInfoForReadyLobby myuiHeroListInfoForReadyLobby = GetmyBuyHero();
		
		System.Collections.IEnumerator e = myuiHeroListInfoForReadyLobby.GetHeroCharacterInfoDicEnumerator();
		while(e.MoveNext())
		{
			KeyValuePair<CharacterType, HeroCharacterInfo> pair = (KeyValuePair<CharacterType, HeroCharacterInfo>)e.Current;
			HeroCharacterInfo info = (HeroCharacterInfo)pair.Value;

			if( info.HeroID == CharacterType.Agent ) continue;
			if( info.HeroID == CharacterType.NickFury ) continue;
			if( info.HeroID == CharacterType.MariaHill ) continue;

			CharacterData cdData = DataManager.GetCharacterData(info.HeroID);

			if(false == cdData.Buyable) continue;

			nResult++;
		}

		return nResult;
	}

	/// <summary>
	/// Uses the same catalog walk and exclusions as the second half of IsPurchasedBuyAllHeros.
	/// Because the catalog holds placeholders for unowned ids, the count does not depend on what
	/// the player owns.
	/// </summary>
	public int GetmyBuyableCount()
	{
		int nResult = 0;
		
		MyUIHeroListInfoForStore myuiHeroListInfoForStore = GetmyBuyable();
		
		System.Collections.IEnumerator f = myuiHeroListInfoForStore.GetHeroCharacterInfoDicEnumerator();
		while(f.MoveNext())
		{
			KeyValuePair<CharacterType, HeroCharacterInfo> pair = (KeyValuePair<CharacterType, HeroCharacterInfo>)f.Current;
			HeroCharacterInfo info = (HeroCharacterInfo)pair.Value;

			if( info.HeroID == CharacterType.Agent ) continue;
			if( info.HeroID == CharacterType.NickFury ) continue;
			if( info.HeroID == CharacterType.MariaHill ) continue;

			CharacterData cdData = DataManager.GetCharacterData(info.HeroID);

			if(false == cdData.Buyable) continue;

			nResult++;
		}

		return nResult;
	}

	/// <summary>
	/// Builds a new ready-lobby view from owned heroes (ids outside 5 to 19) in Sort order, so the
	/// shared UserInfo views are not touched. It does overwrite _LaunchingCharacterOfStore.
	/// </summary>
	public MyUIHeroListInfoForReadyLobby GetmyBuyHero()
	{
		GetLaunchingMyCharacterDataOfStore();

		MyUIHeroListInfoForReadyLobby heroListInfo = new MyUIHeroListInfoForReadyLobby();
		heroListInfo.ClearHeroCharacterInfoDic();
		
		HeroListInfo listInfo = _userInfo.HeroListInfo;
		
		for(int i = 0; i < _LaunchingCharacterOfStore.Count; i ++)
		{
			heroListInfo.AddHeroCharacterInfo(listInfo.GetHeroCharacterInfoClone(_LaunchingCharacterOfStore[i]));
			heroListInfo.SetIndex(i, _LaunchingCharacterOfStore[i]);
		}

		return heroListInfo;
	}
	
	/// <summary>
	/// Builds a new store view over ids 20 to 39 in plain id order, with no Sort ordering, and
	/// replaces owned ids with their clones.
	/// </summary>
	public MyUIHeroListInfoForStore GetmyBuyable()
	{	
		MyUIHeroListInfoForStore heroListInfo = new MyUIHeroListInfoForStore();
		
		HeroListInfo listInfo = _userInfo.HeroListInfo;
		// heroType is fixed at none, so the filter below never skips and all twenty ids are added.
		HeroType heroType = HeroType.none;

		for(int i = 20 ; i < 40; i ++)
		{
			CharacterData cdData = DataManager.GetCharacterData((CharacterType)i);
			
			if(heroType != HeroType.none && heroType != cdData.HeroType)
			{
				continue;
			}
			
			HeroCharacterInfo info = new HeroCharacterInfo();
			// Index is the offset from the first id: id 20 gets 0 and id 39 gets 19.
			int index = i - 20;
			
			info.HeroID = (CharacterType)i;
			info.Index = index;
			
			heroListInfo.AddHeroCharacterInfo(info);
			
			if(true == listInfo.IsHeroCharacterInfo((CharacterType)i))
			{
				heroListInfo.ChanageCharacterInfo(listInfo.GetHeroCharacterInfoClone((CharacterType)i));

				heroListInfo.SetIndex(index, (CharacterType)i);
			}
		}

		return heroListInfo;
	}

	/// <summary>
	/// The character type is passed to Net_BuyGoods as an int. The other purchase paths pass 0 in
	/// that position.
	/// </summary>
	private void BuyGoodsInfoFromGatcha(int goodsIndex, CharacterType _characterType)
	{
		MyApplication.Instance.NetworkManager.Net_BuyGoods(goodsIndex, (int)_characterType, new DelDataReceiveComplete(RefreshHeroList), new DelDataReceiveFail(FailReturn) );
	}

	private void RefreshHeroList()
	{
		MyApplication.Instance.NetworkManager.Net_HeroList(new DelDataReceiveComplete(EndBuyGoodsItemOfGatcha), new DelDataReceiveFail(FailReturn) );
	}

	private void EndBuyGoodsItemOfGatcha()
	{
		_delBuyGoodsInfo();
	}
	
	/// <summary>
	/// Null-checked, so a gatcha purchase started without a fail delegate fails silently.
	/// </summary>
	private void FailReturn()
	{
		if(null != _delOfBuyGoodsInfoFail)
		{
			_delOfBuyGoodsInfoFail();
		}
	}

	private void RefreshGameUserInfo()
	{		
		MyApplication.Instance.NetworkManager.Net_GameUserInfo(new DelDataReceiveComplete(RefreshAfterEnergeInfo), new DelDataReceiveFail(RefreshFailReturn) );
	}

	private void RefreshAfterEnergeInfo()
	{
		MyApplication.Instance.NetworkManager.Net_EnergyInfo(new DelDataReceiveComplete(EndBuyGoodsItemOfGatcha), new DelDataReceiveFail(RefreshFailReturn) );
	}
	
	/// <summary>
	/// Calls the shared fail delegate, then prints NetworkManager.ErrorCode to the Unity console.
	/// </summary>
	private void RefreshFailReturn()
	{
		_delOfBuyGoodsInfoFail();	
		print( MyApplication.Instance.NetworkManager.ErrorCode );
	}

	private void BuyGoodsInfoFromHeroGold(int goodsIndex)
	{
		MyApplication.Instance.NetworkManager.Net_BuyGoods(goodsIndex, 0, new DelDataReceiveComplete(RefreshHeroListBuyGold), new DelDataReceiveFail(EndBuyGoodsInfoHeroGoldFailed) );
	}
	
	private void RefreshHeroListBuyGold()
	{
		MyApplication.Instance.NetworkManager.Net_HeroList(new DelDataReceiveComplete(EndBuyGoodsInfoHeroGold), new DelDataReceiveFail(EndBuyGoodsInfoHeroGoldFailed) );
	}

	private void EndBuyGoodsInfoHeroGold()
	{
		_delOfBuyHeroGold();
	}
	
	private void EndBuyGoodsInfoHeroGoldFailed()
	{
		_delOfBuyHeroGoldFail();
	}

	private void StartInGame(string powerUpKits)
	{
		MyApplication.Instance.NetworkManager.Net_GameStart(powerUpKits, new DelDataReceiveComplete(EndStartInGame), new DelDataReceiveFail(EndStartInGameFailed) );
	}

	private void EndStartInGame()
	{
		_DelStartGame();
	}

	private void EndStartInGameFailed()
	{
		_DelStartGameFailed();
	}

	private void GetItemCountInfo()
	{
		MyApplication.Instance.NetworkManager.Net_ItemCount(new DelDataReceiveComplete(EndGetItemCountGame), new DelDataReceiveFail(EndGetItemCountGameFailed) );
	}
	
	private void EndGetItemCountGame()
	{
		_DelItemCount();
	}
	
	private void EndGetItemCountGameFailed()
	{
		_DelItemCountFailed();
	}

	private void GetBuyGold(int goodsIndex)
	{
		MyApplication.Instance.NetworkManager.Net_BuyGoods(goodsIndex, 0, new DelDataReceiveComplete(EndGetBuyGoldGame), new DelDataReceiveFail(EndGetBuyGoldFailed) );
	}

	private void EndGetBuyGoldGame()
	{
		_DelBuyGold();
	}

	private void EndGetBuyGoldFailed()
	{
		_DelBuyGoldFailed();
	}    	

	private void GetBuyShield(int goodsIndex)
	{
		MyApplication.Instance.NetworkManager.Net_BuyGoods(goodsIndex, 0, new DelDataReceiveComplete(GetBuyGoodsAfterShieldPointInfo), new DelDataReceiveFail(EndGetBuyShieldFailed) );
	}

	private void GetBuyGoodsAfterShieldPointInfo()
	{
		MyApplication.Instance.NetworkManager.Net_EnergyInfo(new DelDataReceiveComplete(EndGetBuyShieldGame), new DelDataReceiveFail(EndGetBuyShieldFailed) );
	}

	private void EndGetBuyShieldGame()
	{
		_DelBuyShield();
	}
	
	private void EndGetBuyShieldFailed()
	{
		_DelBuyShieldFailed();
	}

	private void GetCheckRechargeCash(int iProductID)
	{
		MyApplication.Instance.NetworkManager.Net_CheckRecharge(iProductID, new DelDataReceiveComplete(EndGetCheckRechargeCash), new DelDataReceiveFail(EndGetCheckRechargeCashFailed) );
	}
	
	private void EndGetCheckRechargeCash()
	{
		_DelCheckRechargeCash();
	}
	
	private void EndGetCheckRechargeCashFailed()
	{
		_DelCheckRechargeCashFailed();
	}

	/// <summary>
	/// On in-app billing completion the inventory query runs next. On failure IABFail reports
	/// through _DelCheckRechargeCashFailed.
	/// </summary>
	private void IABComplete()
	{
		SetQueryInventory();
	}

	private void IABFail()
	{
		_DelCheckRechargeCashFailed();
	}

	/// <summary>
	/// Collects every PGProductCode from RechargeInfo, installs them as IABMng's Skus and queries
	/// the inventory. With no products it reports success at once.
	/// </summary>
	private void SetQueryInventory()
	{
		Debug.Log("SetQuestInventory");
		
		List<string> strPGProductCodeList = new List<string>();
		
		RechargeInfo rechargeinfo = MyApplication.Instance.UserInfoManager.GetRechargeInfo();
		
		for(int i=0; i<rechargeinfo.Count(); i++)
		{
			RechargeUnitInfo rechargeunitinfo = rechargeinfo.GetRechargeUnitInfo(i);
			strPGProductCodeList.Add(rechargeunitinfo.PGProductCode);
		}

		Debug.Log("SetQuestInventory Count " + strPGProductCodeList.Count.ToString() );
		if( strPGProductCodeList.Count > 0 )
		{	
			// A new Skus array sized to the code count replaces the previous one before it is
			// filled, so no earlier codes remain.
			IABMng.Instance().Skus = new string[strPGProductCodeList.Count];
			for(int i = 0; i < strPGProductCodeList.Count; i ++)
			{
				IABMng.Instance().Skus[i] = strPGProductCodeList[i];
			}

			IABMng.Instance().Net_QueryInventory(new DelDataReceiveComplete(QueryComplete), new DelDataReceiveFail(QueryFail));

			// Clearing is safe at this point because the codes were already copied into the Skus
			// array.
			strPGProductCodeList.Clear();
		}
		else
		{
			_DelCheckRechargeCash();	
		}
	}

	private void QueryComplete()
	{
		AndroidMng.Instance().LogToGUI("QueryComplete", gameObject.name);			
		
		_DelCheckRechargeCash();

	}

	/// <summary>
	/// Logs the failure, then continues through _DelCheckRechargeCash just as QueryComplete does.
	/// </summary>
	private void QueryFail()
	{
		AndroidMng.Instance().LogToGUI("QueryFail", gameObject.name);

		_DelCheckRechargeCash();
	}

	private void GetPurchaseProduct(string m_strPGProductCode)
	{
		// Calls ToString on the code while building the log text, so a null code throws here
		// before any purchase call. The code must be non-null.
		Debug.Log("*************** m_strPGProductCode : " + m_strPGProductCode.ToString() );
		// In the Unity editor no store is available, so the purchase is treated as completed
		// immediately and the success delegate fires inside this call.
		if(Application.isEditor)
		{
			EndPurchase();
			return;

		}

		// IABMng reports one of three outcomes, each mapped to its own stored delegate: complete,
		// failed or canceled.
		IABMng.Instance().Net_PurchaseProduct(m_strPGProductCode, new DelDataReceiveComplete(EndPurchase), new DelDataReceiveFail(EndPurchaseFailed), new DelDataReceiveCancel(EndPurchaseCanceled) );
	}
	
	private void EndPurchase()
	{
		_DelEndPurchaseComplete();
	}
	
	private void EndPurchaseFailed()
	{
		_DelEndPurchaseCompleteFailed();
	}
	
	private void EndPurchaseCanceled()
	{
		_DelEndPurchaseCompleteCanceled();
	}

	private void GetConsumeProduct(string m_strPGProductCode)
	{

		// The same editor bypass as for purchases: consumption is reported as completed
		// synchronously, without contacting the store.
		if(Application.isEditor)
		{
			EndConsumeComplete();
			return;

		}

		IABMng.Instance().Net_ConsumeProduct(m_strPGProductCode, new DelDataReceiveComplete(EndConsumeComplete) , new DelDataReceiveFail(EndConsumeCompleteFailed));
	}

	private void EndConsumeComplete()
	{
		_DelConsumeProduct();
	}

	private void EndConsumeCompleteFailed()
	{
		_DelConsumeProductFailed();
	}

	/// <summary>
	/// Forwards every value unchanged to Net_Recharge. Validating the receipt JSON and signature is
	/// left to that call.
	/// </summary>
	private void GetEndCheckRechargeCash(int iSid, int iChargeMoney, float iPayMoney, string oid, string pid, string time, string strOriginalJSon, string strSignature)
	{
		Debug.Log("GetEndCheckRechargeCash");
		MyApplication.Instance.NetworkManager.Net_Recharge(iSid, iChargeMoney, iPayMoney, oid, pid, time, strOriginalJSon, strSignature,  new DelDataReceiveComplete(EndGetEndCheckRechargeCash), new DelDataReceiveFail(EndGetEndCheckRechargeCashFailed) );
	}
	
	private void EndGetEndCheckRechargeCash()
	{
		_DelEndCheckRechargeCash();
	}
	
	private void EndGetEndCheckRechargeCashFailed()
	{
		_DelEndCheckRechargeCashFailed();
	}

	private void SendEnergyGift(int _iRecevieWid)
	{
		MyApplication.Instance.NetworkManager.Net_SendEnergy(_iRecevieWid, new DelDataReceiveComplete(EndSendEnergyGift), new DelDataReceiveFail(EndSendEnergyGiftFailed) );
	}

	private void EndSendEnergyGift()
	{
		_DelSendEnergyGift();
	}

	private void EndSendEnergyGiftFailed()
	{
		_DelSendEnergyGiftFailed();
	}	

	private void SetGiftDenyForMe(int agreement)
	{
		MyApplication.Instance.NetworkManager.Net_SetGiftDeny(agreement, new DelDataReceiveComplete(EndSetGiftDeny), new DelDataReceiveFail(EndSetGiftDenyFailed) );
	}

	private void EndSetGiftDeny()
	{
		_DelGiftDeny();
	}
	
	private void EndSetGiftDenyFailed()
	{
		_DelGiftDenyFailed();
	}	

	private void SetGiftWishToFriends(int iResiveWid)
	{
		MyApplication.Instance.NetworkManager.Net_RequestGift(iResiveWid, new DelDataReceiveComplete(EndSetGiftWish), new DelDataReceiveFail(EndSetGiftWishFailed));
	}

	private void EndSetGiftWish()
	{
		_DelGiftWish();
	}

	private void EndSetGiftWishFailed()
	{
		_DelGiftWishFailed();
	}

	private void GetMyShieldReflash()
	{
		MyApplication.Instance.NetworkManager.Net_EnergyInfo(new DelDataReceiveComplete(EndGetMyShieldReflash), new DelDataReceiveFail(EndGetMyShieldReflashFailed) );
	}

	private void EndGetMyShieldReflash()
	{
		_DelMyShieldReflash();
	}

	private void EndGetMyShieldReflashFailed()
	{
		_DelMyShieldReflashFailed();
	}

	private void GetBuyGoodsHeroDeck(int _goodsIndex)
	{
		MyApplication.Instance.NetworkManager.Net_BuyGoods(_goodsIndex, 0, new DelDataReceiveComplete(RefreshDeckInfoByHeroDeck), new DelDataReceiveFail(EndGetBuyHeroDeckFailed) );
	}

	private void RefreshDeckInfoByHeroDeck()
	{
		MyApplication.Instance.NetworkManager.Net_GetHeroDeck(new DelDataReceiveComplete(EndGetBuyHeroDeck), new DelDataReceiveFail(EndGetBuyHeroDeckFailed));
	}

	private void EndGetBuyHeroDeck()
	{
		_delBuyHeroDeck();
	}
	
	private void EndGetBuyHeroDeckFailed()
	{
		_delBuyHeroDeckFailed();
	}	

	private void SetHeroDeckList()
	{
		MyApplication.Instance.NetworkManager.Net_SetHeroDeck(new DelDataReceiveComplete(EndSetHeroDeckList), new DelDataReceiveFail(EndSetHeroDeckListFailed));
	}

	private void EndSetHeroDeckList()
	{
		_delSetHeroDeckList();
	}
	
	private void EndSetHeroDeckListFailed()
	{
		_delSetHeroDeckListFailed();
	}

	private void SetFriendInvite(string iProviderUid)
	{
		MyApplication.Instance.NetworkManager.Net_Invite(iProviderUid, new DelDataReceiveComplete(EndFriendInvite), new DelDataReceiveFail(EndFriendInviteFailed));
	}

	private void EndFriendInvite()
	{
		_DelFriendInvite();
	}
	
	private void EndFriendInviteFailed()
	{
		_DelFriendInviteFailed();
	}

	private void SetInGameEndInfo()
	{
		MyApplication.Instance.NetworkManager.Net_GameEnd(new DelDataReceiveComplete(EndInGameEnd), new DelDataReceiveFail(EndInGameEndFailed));
	}

	private void EndInGameEnd()
	{
		// Game end succeeded, so missions are fetched next. _delInGameEnd fires only after both
		// steps, and a failure at either one goes to the same fail handler.
		MyApplication.Instance.NetworkManager.Net_GetMission(new DelDataReceiveComplete(EndGetMission), new DelDataReceiveFail(EndInGameEndFailed));
	}

	private void EndGetMission()
	{
		_delInGameEnd();
	}

	private void EndInGameEndFailed()
	{
		_delInGameEndFailed();
	}

	private void ChangeAgentdInfo(CharacterType _type)
	{
		// The character type is sent to Net_ChangeAgent as its integer value.
		MyApplication.Instance.NetworkManager.Net_ChangeAgent((int)_type, new DelDataReceiveComplete(EndChangeAgent), new DelDataReceiveFail(EndChangeAgentFailed));
	}
	
	private void EndChangeAgent()
	{
		_delChangeAgent();
	}
	
	private void EndChangeAgentFailed()
	{
		_delChangeAgentFailed();
	}

	private void SendBoastInfo()
	{
		MyApplication.Instance.NetworkManager.Net_SendBoast(new DelDataReceiveComplete(EndSendBoast), new DelDataReceiveFail(EndSendBoastFailed));
	}
	
	private void EndSendBoast()
	{
		_delSendBoast();
	}
	
	private void EndSendBoastFailed()
	{
		_delSendBoastFailed();
	}

	private void GetFriendsGiftInfo(int _Sequence)
	{
		MyApplication.Instance.NetworkManager.Net_AcceptGift(_Sequence, new DelDataReceiveComplete(EndFriendsGiftInfo), new DelDataReceiveFail(EndFriendsGiftInfoFailed));
	}

	private void EndFriendsGiftInfo()
	{
		_delGetFriendsGift();
	}
	
	private void EndFriendsGiftInfoFailed()
	{
		_delGetFriendsGiftFailed();
	}

	private void GetIntenetPing()
	{
		MyApplication.Instance.NetworkManager.Net_InternetCheck(new DelDataReceiveComplete(EndIntenetPing), new DelDataReceiveFail(EndIntenetPingFailed));
	}
	
	private void EndIntenetPing()
	{
		_delCheckPing();
	}
	
	private void EndIntenetPingFailed()
	{
		_delCheckPingFailed();
	}

	/// <summary>
	/// Returns the player's progress on the three mission metrics tied to the given hero, in the
	/// order the switch lists them. Heroes that share a mission set return the same three values.
	/// </summary>
	public int[] GetCharacterMissionData(CharacterType characterType)
	{
		// Reads MissionInfo through MyApplication.Instance.UserInfoManager rather than through
		// this instance.
		MissionInfo info = MyApplication.Instance.UserInfoManager.GetUserInfo().MissionInfo;
		int[] missionParam = new int[3];

		switch(characterType)
		{
			case CharacterType.BlackWidow:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.UseItem;
				break;
			case CharacterType.CaptainAmerica:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.GetHeroToken;
				break;
			case CharacterType.DrStrange:
				missionParam[0] = info.DistanceFlyHero;
				missionParam[1] = info.GetHeroToken;
				missionParam[2] = info.GetSARecharger;
				break;
			case CharacterType.GhostRider:
				missionParam[0] = info.DistanceJumpHero;
				missionParam[1] = info.GetCoinBonus;
				missionParam[2] = info.UseSpecialAttack;
				break;
			case CharacterType.HawkEye:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.HuntMinion;
				break;
			case CharacterType.Hulk:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.HuntMinion;
				break;
			case CharacterType.IronMan:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.GetCoinBonus;
				break;
			case CharacterType.IronPatriot:
				missionParam[0] = info.DistanceFlyHero;
				missionParam[1] = info.GetHeroToken;
				missionParam[2] = info.GetSARecharger;
				break;
			case CharacterType.MsMarvel:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.HuntMinion;
				break;
			case CharacterType.Nova:
				missionParam[0] = info.DistanceFlyHero;
				missionParam[1] = info.GetHeroToken;
				missionParam[2] = info.GetSARecharger;
				break;
			case CharacterType.RedHulk:
				missionParam[0] = info.DistanceSmashHero;
				missionParam[1] = info.UseItem;
				missionParam[2] = info.HuntMinion;
				break;
			case CharacterType.RocketRaccoon:
				missionParam[0] = info.DistanceSmashHero;
				missionParam[1] = info.UseItem;
				missionParam[2] = info.HuntMinion;
				break;
			case CharacterType.SheHulk:
				missionParam[0] = info.DistanceSmashHero;
				missionParam[1] = info.UseItem;
				missionParam[2] = info.HuntMinion;
				break;
			case CharacterType.SpiderMan:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.HuntMinion;
				break;
			case CharacterType.Thor:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.HuntMinion;
				break;
			case CharacterType.Wasp:
				missionParam[0] = info.DistanceFlyHero;
				missionParam[1] = info.GetHeroToken;
				missionParam[2] = info.GetSARecharger;
				break;
			case CharacterType.AntMan:
				missionParam[0] = info.DistanceFlyHero;
				missionParam[1] = info.GetHeroToken;
				missionParam[2] = info.GetSARecharger;
				break;
			case CharacterType.Falcon:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.HuntMinion;
				break;
			case CharacterType.WinterSoldier:
				missionParam[0] = info.Distance;
				missionParam[1] = info.GetCoin;
				missionParam[2] = info.HuntMinion;
				break;
			// Unknown types log an error and return the array untouched, which is three zeros from
			// the int array default.
			default:
				Debug.LogError("No Hero Data");
				break;
		}

		return missionParam;
	}

	/// <summary>
	/// Scores how far the player's mission progress already covers a hero's three missions. Each
	/// metric is capped at 100 by GetRecommandValue, and the total is scaled to a percentage from 0
	/// to 100.
	/// </summary>
	public float GetRecommendedHero(CharacterType characterType)
	{
		CharacterType type = CharacterType.none;
		MissionInfo info = MyApplication.Instance.UserInfoManager.GetUserInfo().MissionInfo;
		float ratio = 0;
		CharacterMissionData mission0;
		CharacterMissionData mission1;
		CharacterMissionData mission2;
		// The maximum is 300 because three metrics can each reach at most 100.
		float MissionMaxValue = 300;
		float distance = 0;
		float coin = 0;
		float coinbonus = 0;
		float hero = 0;
		float heroflying = 0;
		float herojumping = 0;
		float herosmash = 0;
		float item = 0;
		float huntminion = 0;


		switch(characterType)
		{
			case CharacterType.BlackWidow:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.UseItem);
				item = GetRecommandValue(info.UseItem,mission2.MissionParam);

				// Example: distance 100, coin 50 and item 25 sum to 175, and 175 / 300 * 100 ≈
				// 58.3.
				ratio = ((distance + coin + item) / MissionMaxValue * 100);
				break;
			case CharacterType.CaptainAmerica:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.GetHeroBadge);
				hero = GetRecommandValue(info.GetHeroToken,mission2.MissionParam);

				ratio = ((distance + coin + hero) / MissionMaxValue * 100);
				break;
			case CharacterType.DrStrange:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.DistanceFlyHero);
				heroflying = GetRecommandValue(info.DistanceFlyHero,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetHeroBadge);
				hero = GetRecommandValue(info.GetHeroToken,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.GetSARecharger);
				item = GetRecommandValue(info.GetSARecharger,mission2.MissionParam);

				ratio = ((heroflying + hero + item) / MissionMaxValue * 100);
				break;
			case CharacterType.GhostRider:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.DistanceJumpHero);
				herojumping = GetRecommandValue(info.DistanceJumpHero,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoinBonus);
				coinbonus = GetRecommandValue(info.GetCoinBonus,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.UseSpecialAttack);
				item = GetRecommandValue(info.UseSpecialAttack,mission2.MissionParam);

				ratio = ((herojumping + coinbonus + item) / MissionMaxValue * 100);
				break;
			case CharacterType.HawkEye:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((distance + coin + huntminion) / MissionMaxValue * 100);
				break;
			case CharacterType.Hulk:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((distance + coin + huntminion) / MissionMaxValue * 100);
				break;
			case CharacterType.IronMan:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoinBonus);
				coinbonus = GetRecommandValue(info.GetCoinBonus,mission2.MissionParam);

				ratio = ((distance + coin + coinbonus) / MissionMaxValue * 100);
				break;
			case CharacterType.IronPatriot:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.DistanceFlyHero);
				heroflying = GetRecommandValue(info.DistanceFlyHero,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetHeroBadge);
				hero = GetRecommandValue(info.GetHeroToken,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.GetSARecharger);
				item = GetRecommandValue(info.GetSARecharger,mission2.MissionParam);

				ratio = ((heroflying + hero + item) / MissionMaxValue * 100);
				break;
			case CharacterType.MsMarvel:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((distance + coin + huntminion) / MissionMaxValue * 100);
				break;
			case CharacterType.Nova:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.DistanceFlyHero);
				heroflying = GetRecommandValue(info.DistanceFlyHero,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetHeroBadge);
				hero = GetRecommandValue(info.GetHeroToken,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.GetSARecharger);
				item = GetRecommandValue(info.GetSARecharger,mission2.MissionParam);

				ratio = ((heroflying + hero + item) / MissionMaxValue * 100);
				break;
			case CharacterType.RedHulk:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.DistanceSmashHero);
				herosmash = GetRecommandValue(info.DistanceSmashHero,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.UseItem);
				item = GetRecommandValue(info.UseItem,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((herosmash + item + huntminion) / MissionMaxValue * 100);
				break;
			case CharacterType.RocketRaccoon:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.DistanceSmashHero);
				herosmash = GetRecommandValue(info.DistanceSmashHero,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.UseItem);
				item = GetRecommandValue(info.UseItem,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((herosmash + item + huntminion) / MissionMaxValue * 100);
				break;
			case CharacterType.SheHulk:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.DistanceSmashHero);
				herosmash = GetRecommandValue(info.DistanceSmashHero,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.UseItem);
				item = GetRecommandValue(info.UseItem,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((herosmash + item + huntminion) / MissionMaxValue * 100);
				break;
			case CharacterType.SpiderMan:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((distance + coin + huntminion) / MissionMaxValue * 100);
				break;
			case CharacterType.Thor:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((distance + coin + huntminion) / MissionMaxValue * 100);
				break;
			case CharacterType.Wasp:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.DistanceFlyHero);
				heroflying = GetRecommandValue(info.DistanceFlyHero,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetHeroBadge);
				hero = GetRecommandValue(info.GetHeroToken,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.GetSARecharger);
				item = GetRecommandValue(info.GetSARecharger,mission2.MissionParam);

				ratio = ((heroflying + hero + item) / MissionMaxValue * 100);
				break;
			case CharacterType.AntMan:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.DistanceFlyHero);
				heroflying = GetRecommandValue(info.DistanceFlyHero,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetHeroBadge);
				hero = GetRecommandValue(info.GetHeroToken,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.GetSARecharger);
				item = GetRecommandValue(info.GetSARecharger,mission2.MissionParam);

				ratio = ((heroflying + hero + item) / MissionMaxValue * 100);
				break;
			case CharacterType.WinterSoldier:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((distance + coin + huntminion) / MissionMaxValue * 100);
				break;
			case CharacterType.Falcon:
				mission0 = DataManager.GetCharacterMissionData(characterType, MissionType.Distance);
				distance = GetRecommandValue(info.Distance,mission0.MissionParam);
				mission1 = DataManager.GetCharacterMissionData(characterType, MissionType.GetCoin);
				coin = GetRecommandValue(info.GetCoin,mission1.MissionParam);
				mission2 = DataManager.GetCharacterMissionData(characterType, MissionType.HuntMinion);
				huntminion = GetRecommandValue(info.HuntMinion,mission2.MissionParam);

				ratio = ((distance + coin + huntminion) / MissionMaxValue * 100);
				break;
			// Unknown types log an error and return the initial ratio of 0.
			default:
				Debug.LogError("No RecommendedHero Data");
				break;
		}

		return ratio;
	}

	/// <summary>
	/// Returns progress toward a target as a percentage capped at 100. For example, 150 against 300
	/// gives 50, and 450 against 300 gives 100.
	/// </summary>
	private float GetRecommandValue(float first, float second)
	{
		float restult = 0f;

		// The >= test caps the result and also covers a target of 0 when progress is 0 or more,
		// returning 100 without dividing.
		if(first >= second)
		{
			restult = 100;
		}
		else
		{
			restult = ((first / second) * 100);
		}

		return restult;
	}
}
