/*
 * Queues game-server requests, runs them one at a time from Update, and copies each successful
 * reply into the user model and NetInOutData. Each Net_ method first stores its inputs on
 * NetInOutData, then calls Send with three lambdas: one builds the protocol around a completion
 * delegate, one takes the error code from the reply, and one copies reply fields on success.
 * Finish then records ErrorCode and calls ok or fail. Update dequeues, sends and polls the current
 * request, retrying a failed transfer RETRY_COUNT times, and fails any request whose reply
 * delegate never ran. The class also hashes request keys, rebuilds the friend ranking locally and
 * reads the URL-info JSON in a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Sends the game server's protocols one at a time and puts each reply into the model objects the
/// callers read. Lives on the Misc/MyApplication prefab; requests wait while it is disabled.
/// </summary>
public class NetworkManager : MonoBehaviour
{
	// Base URL of the game server; a protocol's URL is this plus the protocol name.
	[SerializeField]
	string _serverUrl = string.Empty;

	[SerializeField]
	bool _isEncryption = false;

	// AES key; 16, 24 or 32 UTF-8 bytes.
	[SerializeField]
	string _encryptKey = string.Empty;

	/// <summary>
	/// Returned by IsEnergyEnabled; serialized, so the prefab sets it.
	/// </summary>
	[SerializeField]
	bool _energyEnabled = true;

	// 0: friend list over HTTP; otherwise over the TCP ranking server.
	public int Friendlistprotocol = 0;

	// Platform code sent with the recharge lists.
	const int PG = 2;
	// Resends of a request whose transfer failed or timed out.
	const int RETRY_COUNT = 2;
	// Code recorded when no reply could be read.
	const int ERROR_NO_REPLY = -999;

	/// <summary>
	/// One queued protocol with its callbacks. Handled becomes true once the reply delegate has
	/// run; SendProtocol sets it from the start. Update uses it to decide whether Finish must still
	/// report a failure.
	/// </summary>
	class Request
	{
		public AProtocol Protocol;
		public bool Handled;
		public DelDataReceiveComplete Ok;
		public DelDataReceiveFail Fail;
	}

	/// <summary>
	/// Waiting requests in FIFO order; _current is the one in flight, or null when idle, and
	/// _retries counts the Retry calls made for it.
	/// </summary>
	Queue<Request> _queue = new Queue<Request>();
	Request _current;
	int _retries;
	NetInOutData _netInOutData = new NetInOutData();

	public bool IsEncryption { get { return _isEncryption; } }
	public string EncryptKey { get { return _encryptKey; } }
	/// <summary>
	/// Code of the last finished request. Finish and GetUrlInfo set it before calling ok or fail,
	/// so callbacks can read it; Net_Invite's fail wrapper passes it to its popup.
	/// </summary>
	public int ErrorCode { get; private set; }
	public string ServerRecommendVer { get; private set; }
	public NetInOutData NetInOutData { get { return _netInOutData; } }
	public string GetCheckMyinternetUrl { get { return GetProtocolURL(ProtocolType.checkmyinternet); } }

	/// <summary>
	/// Each read goes back through MyApplication.Instance, so Wid is whatever was last written to
	/// User.Wid, for example by Net_GetMember's fill.
	/// </summary>
	UserInfoManager Users { get { return MyApplication.Instance.UserInfoManager; } }
	UserInfo User { get { return Users.GetUserInfo(); } }
	int Wid { get { return User.Wid; } }

	public string GetProtocolURL(ProtocolType protocolType)
	{
		// Trailing slashes are trimmed so that a base with or without a final "/" gives the same
		// URL; the enum is appended by its name, for example "<base>/gameend".
		return _serverUrl.TrimEnd('/') + "/" + protocolType;
	}

	#region Queue

	/// <summary>
	/// Queues a protocol as it is, with no ok or fail. Handled starts true, so Update never calls
	/// Finish for it and ErrorCode is left as it was.
	/// </summary>
	public void SendProtocol(AProtocol protocol)
	{
		Request request = new Request();
		request.Protocol = protocol;
		request.Handled = true;
		_queue.Enqueue(request);
	}

	/// <summary>
	/// Drops waiting requests and forgets the one in flight. Nothing here stops its protocol;
	/// Update simply stops polling it and moves on to the next request queued.
	/// </summary>
	public void RemoveAllProtocol()
	{
		_queue.Clear();
		_current = null;
	}

	/// <summary>
	/// Queues the protocol that build makes. On its reply, code gives the error code; fill runs on 0,
	/// then ok, else fail. A reply that could not be parsed counts as a failure.
	/// </summary>
	void Send<T>(Func<DelegateProtocol, T> build, Func<T, int> code, Action<T> fill, DelDataReceiveComplete ok, DelDataReceiveFail fail) where T : AProtocol
	{
		// The request is created before build runs, so the completion delegate can close over it
		// and mark it handled.
		Request request = new Request();
		request.Ok = ok;
		request.Fail = fail;
		// build runs right away, at queue time, not when Update sends. Values such as Wid are
		// therefore read when the Net_ method is called, so a Wid that an earlier, still-queued
		// request will set is not yet seen.
		request.Protocol = build(delegate(AProtocol protocol)
		{
			// Set first, so that after Receive, Update does not report ERROR_NO_REPLY on top of
			// this result.
			request.Handled = true;
			int errorCode = code((T)protocol);
			// fill runs only on code 0 and before ok, so ok already sees the updated model; on a
			// nonzero code the model keeps its old values.
			if (errorCode == 0 && fill != null)
				fill((T)protocol);
			Finish(request, errorCode);
		});
		_queue.Enqueue(request);
	}

	void Finish(Request request, int errorCode)
	{
		// Stored before the callbacks run, so ok and fail can read it.
		ErrorCode = errorCode;
		if (errorCode == 0)
		{
			if (request.Ok != null) request.Ok();
		}
		else if (request.Fail != null)
		{
			request.Fail();
		}
	}

	/// <summary>
	/// One step per frame. When idle it takes and sends the next request; otherwise it checks the
	/// transfer for an error, then polls for completion.
	/// </summary>
	void Update()
	{
		if (_current == null)
		{
			if (_queue.Count == 0)
				return;
			// _retries is reset for each dequeued request. The send happens here and polling
			// starts on the next frame.
			_current = _queue.Dequeue();
			_retries = 0;
			_current.Protocol.Send();
			return;
		}

		Request request = _current;
		// Transfer errors are checked before completion, so a failed transfer is never read as a
		// reply.
		if (request.Protocol.CheckError())
		{
			Debug.Log("[NetworkManager] " + request.Protocol.ProtocolType + " failed: " + request.Protocol.GetError());
			// The post-increment gives two retries. With _retries at 0 and then 1 the test passes
			// and the protocol is retried; at 2 it fails, so the third error drops the request.
			if (_retries++ < RETRY_COUNT)
			{
				request.Protocol.Retry();
				return;
			}
			// Cleared before Finish, so a request queued by a fail callback waits for the next
			// frame like any other.
			_current = null;
			// The reply delegate never ran, so the caller hears of the failure only through this
			// code.
			if (!request.Handled)
				Finish(request, ERROR_NO_REPLY);
			return;
		}

		// False means still in progress; the same request is polled again next frame.
		if (!request.Protocol.Update())
			return;
		_current = null;
		// If Receive did not lead to the completion delegate running, Handled is still false and
		// the request fails with ERROR_NO_REPLY.
		request.Protocol.Receive();
		if (!request.Handled)
			Finish(request, ERROR_NO_REPLY);
	}

	#endregion

	#region Keys and state

	public string GetCreateEncryptStringKey(params object[] values)
	{
		// Joins the values with "_" (Wid 5 and goods 3 give "5_3"), hashes the UTF-8 bytes with
		// SHA-256 and returns 64 lowercase hex characters.
		byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(string.Join("_", values)));
		return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
	}

	public string GetCreateCommaStringKey(List<string> values)
	{
		// List items joined by commas; an empty list gives an empty string.
		return string.Join(",", values.ToArray());
	}

	public string GetCreateNormalStringKey(params int[] values)
	{
		// Ints joined by commas, so 4, 0 and 7 give "4,0,7".
		return string.Join(",", values);
	}

	public bool CheckNetworkConnectState()
	{
		// The simulated-disconnect setting forces false even when the device has network.
		if (NetworkSettings.Instance != null && NetworkSettings.Instance.NetworkMode == NetworkSettings.Connectivity.SimulateDisconnected)
			return false;
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public bool IsEnergyEnabled()
	{
		return _energyEnabled;
	}

	public void PopupError(int errorCode)
	{
		PopupNetworkError.ShowNetworkErrorCodePopup(errorCode, PopupNetworkError.ForgetErrorPopup);
	}

	/// <summary>
	/// Rebuilds the ranking from the friend list and the friend scores, one entry per Wid.
	/// </summary>
	public void CreateFriendRankInfo()
	{
		RankingInfo ranking = Users.GetRankingInfo();
		FriendScore scores = Users.GetFriendScore();
		List<int> wids = new List<int>();
		// Cleared first, so the ranking holds only friends from the current friend list.
		ranking.ClearRankingUnitInfos();
		// The ranking week ends at Monday 00:00; the lobby reads the time left from the sorted ranking.
		DateTime now = DateTime.Now;
		// (DayOfWeek + 6) % 7 counts days since Monday, so 7 minus that gives the days to next
		// Monday. On a Wednesday (3): 9 % 7 = 2, and 7 - 2 = 5 days ahead, at midnight. On a
		// Monday it gives 7, a full week. The result is the seconds from now to that midnight.
		Users.GetRankingSortInfo().RemainTime = (int)(now.Date.AddDays(7 - ((int)now.DayOfWeek + 6) % 7) - now).TotalSeconds;

		IEnumerator friends = Users.GetFriendInfo().GetUnitInfosEnumerator();
		while (friends.MoveNext())
		{
			FriendUnitInfo friend = (FriendUnitInfo)friends.Current;
			// A repeated Wid is skipped; the first friend entry wins.
			if (wids.Contains(friend.Wid))
				continue;
			wids.Add(friend.Wid);

			RankingUnitInfo unit = new RankingUnitInfo();
			unit.IsMe = friend.Wid == Wid;
			unit.Wid = friend.Wid;
			unit.ProviderUid = friend.ProviderUid;
			unit.NextSendEnergy = friend.NextSendPresent;
			unit.GiftDeny = friend.GiftDeny;
			unit.InviteDeny = friend.InviteDeny;
			FriendUnitScore score = scores.GetFriendScoreInfo(friend.Wid);
			// A friend with no score entry keeps the unit's default Score and Distance.
			if (score != null)
			{
				unit.Score = score.Score;
				unit.Distance = score.Distance;
			}
			ranking.AddRankingUnitInfo(unit);
		}
	}

	#endregion

	#region URL info

	/// <summary>
	/// Reads the URL-info reply at the base URL: the recommended version and the event terms.
	/// </summary>
	public void Net_GetUrlInfo(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		StartCoroutine(GetUrlInfo(ok, fail));
	}

	IEnumerator GetUrlInfo(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// Fetches the base URL itself, not a protocol path, and runs outside the queue, so it can
		// overlap a queued request.
		WWW www = new WWW(_serverUrl);
		while (!www.isDone)
			yield return null;

		Dictionary<string, object> data = null;
		// A transfer error or a reply that is not a JSON object leaves data null, which the next
		// check turns into a failure.
		if (string.IsNullOrEmpty(www.error))
			data = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
		// RecommendVer is the one required key; without it the call fails with ERROR_NO_REPLY.
		if (data == null || !data.ContainsKey("RecommendVer"))
		{
			ErrorCode = ERROR_NO_REPLY;
			if (fail != null) fail();
			yield break;
		}

		ServerRecommendVer = data["RecommendVer"].ToString();
		GameEventInfo events = Users.GetGameEventInfo();
		// Maps reply keys to event setters; a key missing from the reply leaves that event value
		// unchanged.
		Dictionary<string, Action<string>> setters = new Dictionary<string, Action<string>>();
		setters["namingeventterm"] = events.Set_namingeventterm;
		setters["revieweventterm"] = events.Set_revieweventterm;
		// The only numeric field. Convert.ToInt32 throws on text that is not a number, which ends
		// the coroutine before ok or fail.
		setters["revieweventtype"] = delegate(string value) { events.Set_revieweventtype(Convert.ToInt32(value)); };
		setters["revieweventresultdate"] = events.Set_revieweventresultdate;
		setters["checkineventterm"] = events.Set_checkineventterm;
		setters["checkineventresultdate"] = events.Set_checkineventresultdate;
		setters["playeventterm"] = events.Set_playeventterm;
		setters["playeventresultdate"] = events.Set_playeventresultdate;
		setters["eventrechargeterm"] = events.Set_eventrechargeterm;
		foreach (KeyValuePair<string, Action<string>> setter in setters)
		{
			if (data.ContainsKey(setter.Key))
				setter.Value(data[setter.Key].ToString());
		}

		ErrorCode = 0;
		if (ok != null) ok();
	}

	#endregion

	#region Member

	public void Net_GetMember(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_getmember(User.ProviderUid, User.DeviceIdentifier, string.Empty, d, this),
			p =>
			{
				// The raw update flag and error code are kept on NetInOutData before the code is
				// mapped. Math.Min turns any positive code into 0 and keeps negatives as failures.
				NetInOutData.GetMember().Update = p.Update;
				NetInOutData.GetMember().ErrorCode = p.ErrorCode;
				// 1 (member found) is a success like 0.
				return Math.Min(p.ErrorCode, 0);
			},
			p => User.Wid = p.Wid, ok, fail);
	}

	public void Net_AddMember(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// On success the server's Wid replaces User.Wid, and later requests use it.
		Send(d => new Protocol_addmember(User.ProviderUid, User.DeviceInfo, d, this), p => p.ErrorCode, p => User.Wid = p.Wid, ok, fail);
	}

	public void Net_MigrateMember(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_migratemember(User.ProviderUid, User.DeviceIdentifier, User.DeviceInfo, d, this), p => p.ErrorCode, p => User.Wid = p.Wid, ok, fail);
	}

	public void Net_AddGameUser(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// Uses the Wid known at queue time, so queue this only after the member call that sets Wid
		// has completed.
		Send(d => new Protocol_addgameuser(Wid, User.ProviderUid, User.NickName, User.CurrentAgent, User.UserImgUrl, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_GameUserLogin(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_gameuserlogin(Wid.ToString(), d, this), p => p.ErrorCode, p =>
		{
			UserInfo user = User;
			user.Wid = p.Wid;
			user.ProviderUid = p.ProviderUid;
			user.GameMoney = p.GameMoney;
			user.Cash = p.Cash;
			user.CurrentAgent = p.CurrentAgent;
			user.PlayTimeLevel = p.PlayTimeLevel;
			user.ItemTimeLevel = p.ItemTimeLevel;
			user.OreRateLevel = p.OreRateLevel;
			user.HasEnergy = p.HasEnergy;
			user.MaxEnergy = p.MaxEnergy;
			user.NextEnergySec = p.NextEnergySec;
			user.RegDate = p.RegDate;
			user.GiftCount = p.GiftCount;
			user.DailyCrystal = p.DailyCrystal;
			user.WeeklyRankCheck = p.WeeklyRankCheck;
			user.DailyLoginCount = p.DailyLoginCount;
			user.FreeCoinEventMsg = p.FreeCoinEventMessage;
			// The trial count goes through SetTrialCountInfo rather than plain assignment.
			user.SetTrialCountInfo(p.TrialCount);
		}, ok, fail);
	}

	public void Net_GameUserInfo(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// Refreshes the same profile fields as login, except Wid and the energy and daily fields.
		Send(d => new Protocol_gameuserinfo(Wid.ToString(), d, this), p => p.ErrorCode, p =>
		{
			UserInfo user = User;
			user.ProviderUid = p.ProviderUid;
			user.GameMoney = p.GameMoney;
			user.Cash = p.Cash;
			user.CurrentAgent = p.CurrentAgent;
			user.PlayTimeLevel = p.PlayTimeLevel;
			user.ItemTimeLevel = p.ItemTimeLevel;
			user.OreRateLevel = p.OreRateLevel;
			user.RegDate = p.RegDate;
			user.GiftCount = p.GiftCount;
			user.SetTrialCountInfo(p.TrialCount);
		}, ok, fail);
	}

	public void Net_LeaveCancel(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_leavecancel(Wid, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_LeaveMember(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// The reply's code is ignored, so ok runs whenever a reply was parsed.
		Send(d => new Protocol_leavemember(Wid, d, this), p => 0, null, ok, fail);
	}

	public void Net_ServerList(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_serverlist(Wid, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_InternetCheck(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_checkinternetping(Wid, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_ChangeAgent(int hid, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// The requested hero is stored before sending; the hero in the reply then becomes
		// CurrentAgent.
		NetInOutData.ChangeAgentInfo().In_HeroID = hid;
		Send(d => new Protocol_changeagent(Wid, hid, d, this), p => p.ErrorCode, p =>
		{
			NetInOutData.ChangeAgentInfo().Out_HeroID = p.Hid;
			User.CurrentAgent = p.Hid;
		}, ok, fail);
	}

	#endregion

	#region Lists

	public void Net_Notice(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// Error code ignored; the notice list is cleared and refilled only when a reply is parsed.
		Send(d => new Protocol_notice(d, this), p => 0, p =>
		{
			NoticeInfo notices = Users.GetNoticeInfo();
			notices.ClearNoticeInfo();
			for (int i = 0; i < p.GetNoticeInfoDataLength(); i++)
				notices.AddNoticeInfo(p.GetNoticeInfoData(i));
		}, ok, fail);
	}

	public void Net_ItemCount(DelDataReceiveComplete ok)
	{
		// This overload has no fail callback; on failure only ErrorCode changes.
		Net_ItemCount(ok, null);
	}

	public void Net_ItemCount(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_itemcount(Wid, d, this), p => p.ErrorCode, p =>
		{
			ItemListInfo items = User.ItemListInfo;
			// The item counts are replaced wholesale by the reply's ItemType-to-count pairs.
			items.ClearItemInfoDic();
			IEnumerator counts = p.GetItemTypeDicEnumerator();
			while (counts.MoveNext())
			{
				KeyValuePair<ItemType, int> count = (KeyValuePair<ItemType, int>)counts.Current;
				items.AddItemInfo(new ItemInfo(count.Key, count.Value));
			}
		}, ok, fail);
	}

	public void Net_HeroList(DelDataReceiveComplete ok)
	{
		Net_HeroList(ok, null);
	}

	public void Net_HeroList(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_herolist(Wid, d, this), p => 0, p =>
		{
			HeroListInfo heroes = User.HeroListInfo;
			heroes.ClearHeroCharacterInfoDic();
			for (int i = 0; i < p.GetHeroInfoDataLength(); i++)
			{
				FHeroInfo info = p.GetHeroInfoData(i);
				HeroCharacterInfo hero = new HeroCharacterInfo();
				hero.HeroID = info.HeroID;
				// Index is the hero's position in the reply; every listed hero counts as
				// purchased.
				hero.Index = i;
				hero.PriceLevel = info.PriceLevel;
				hero.SAGaugeCharge = info.SAGaugeCharge;
				hero.RunDeath = info.RunDeath;
				hero.KeepMagnetic = info.KeepMagnetic;
				hero.KeepInvincible = info.KeepInvincible;
				hero.KeepHero = info.KeepHero;
				hero.MoreCoin = info.MoreCoin;
				hero.SAGaugeHero = info.SAGaugeHero;
				hero.ObstacleSA = info.ObstacleSA;
				hero.MostCoin = info.MostCoin;
				hero.ObstacleCoin = info.ObstacleCoin;
				hero.RegDate = info.RegDate;
				hero.IsPurchased = true;
				heroes.AddHeroCharacterInfo(hero);
			}
		}, ok, fail);
	}

	public void Net_GoodsList(DelDataReceiveComplete ok)
	{
		// Reply code ignored and no fail callback, so a failed transfer goes unreported apart from
		// ErrorCode.
		Send(d => new Protocol_goodslist(d, this), p => 0, p =>
		{
			GoodsInfo goods = Users.GetGoodsInfo();
			goods.ClearGoodsInfo();
			for (int i = 0; i < p.GetGoodsDataLength(); i++)
				goods.AddGoodsInfo(p.GetGoodsData(i));
		}, ok, null);
	}

	public void Net_GetHeroDeck(DelDataReceiveComplete ok)
	{
		Net_GetHeroDeck(ok, null);
	}

	public void Net_GetHeroDeck(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_getherodeck(Wid, d, this), p => p.ErrorCode, p =>
		{
			foreach (HeroType type in new HeroType[] { HeroType.jump, HeroType.smash, HeroType.fly })
			{
				DeckInfo deck = User.DeckListInfo.GetDeckInfo(type);
				// Reads at most DeckSlotNumber heroes per deck type; slots beyond the reply's
				// length keep their earlier heroes.
				for (int i = 0; i < p.GetHeroDeckLength(type) && i < Common.DeckSlotNumber; i++)
					deck.SetHero(i, p.GetCharacterTypeFromDeck(type, i));
			}
		}, ok, fail);
	}

	public void Net_SetHeroDeck(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// Each type's deck is sent as a comma list of DeckSlotNumber hero ints, read at queue
		// time.
		Send(d => new Protocol_setherodeck(Wid, DeckKey(HeroType.jump), DeckKey(HeroType.smash), DeckKey(HeroType.fly), d, this), p => p.ErrorCode, null, ok, fail);
	}

	string DeckKey(HeroType type)
	{
		DeckInfo deck = User.DeckListInfo.GetDeckInfo(type);
		int[] heroes = new int[Common.DeckSlotNumber];
		for (int i = 0; i < heroes.Length; i++)
			heroes[i] = (int)deck.GetHeroAt(i);
		return GetCreateNormalStringKey(heroes);
	}

	public void Net_GetMission(DelDataReceiveComplete ok)
	{
		Net_GetMission(ok, null);
	}

	public void Net_GetMission(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_getmission(Wid, d, this), p => p.ErrorCode, p =>
		{
			// Copies every mission counter from the reply onto the user's MissionInfo.
			MissionInfo mission = User.MissionInfo;
			mission.Wid = p.Wid;
			mission.Distance = p.Distance;
			mission.DistanceJumpHero = p.DistanceJumpHero;
			mission.DistanceSmashHero = p.DistanceSmashHero;
			mission.DistanceFlyHero = p.DistanceFlyHero;
			mission.GetCoin = p.GetCoin;
			mission.GetSARecharger = p.GetSARecharger;
			mission.GetCoinBonus = p.GetCoinBonus;
			mission.GetHeroToken = p.GetHeroToken;
			mission.UseSpecialAttack = p.UseSpecialAttack;
			mission.UseItem = p.UseItem;
			mission.HuntMinion = p.HuntMinion;
			mission.PlayCount = p.PlayCount;
			mission.InviteFriends = p.InviteFriends;
			mission.TopScore = p.TopScore;
			mission.DailyMissionCount = p.DailyMissionCount;
			mission.DailyMissionCode = p.DailyMissionCode;
			mission.DailyMissionDate = p.DailyMissionDate;
		}, ok, fail);
	}

	public void Net_GiftList(DelDataReceiveComplete ok)
	{
		Net_GiftList(ok, null);
	}

	public void Net_GiftList(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_giftlist(Wid, d, this), p => 0, p =>
		{
			MailInfo mail = Users.GetMailInfo();
			// The mail list is cleared and refilled only when a reply is parsed; the reply's code
			// is ignored.
			mail.ClearMailUnitInfos();
			for (int i = 0; i < p.Count(); i++)
				mail.AddMailUnitInfo(p.GetMailUnitInfoData(i));
		}, ok, fail);
	}

	public void Net_AcceptGift(int sequence, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// The sequence is kept on NetInOutData so callbacks know which gift was accepted.
		NetInOutData.AcceptGiftInfo().Sequence = sequence;
		Send(d => new Protocol_acceptgift(Wid, sequence, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_RechargeInfo(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// PG is the platform code sent with both recharge lists.
		Send(d => new Protocol_rechargeinfo(PG, d, this), p => p.ErrorCode, p =>
		{
			RechargeInfo recharge = Users.GetRechargeInfo();
			recharge.ClearRechargeUnitInfos();
			for (int i = 0; i < p.Count(); i++)
				recharge.AddRechargeUnitInfo(p.GetRechargeUnitData(i));
		}, ok, fail);
	}

	public void Net_EventRecharge(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_eventrecharge(PG, User.ProviderUid, d, this), p => p.ErrorCode,
			p => Users.GetEventRecharge().Reset(new List<EventRechargeItemInfo>(p.RecahrgeInfoData)), ok, fail);
	}

	public void Net_RewarkWeekly(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_rewardweekly(Wid, d, this), p => p.ErrorCode, p =>
		{
			RewardWeeklyInfo reward = Users.GetRewardWeeklyInfo();
			reward.LastWeekRank = p.LastWeekRank;
			reward.RewardMoney = p.RewardMoney;
			reward.GameMoneyBalance = p.GameMoneyBalance;
			reward.Item1Balance = p.Item1Balance;
			reward.Item2Balance = p.Item2Balance;
		}, ok, fail);
	}

	public void Net_EnergyInfo(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// Error code ignored; the energy values go both to NetInOutData.EnergyInfo and to the
		// user.
		Send(d => new Protocol_energyinfo(Wid, d, this), p => 0, p =>
		{
			NetEnergyInfo energy = NetInOutData.EnergyInfo();
			energy.AddEnergy = p.AddEnergy;
			energy.HasEnergy = p.HasEnergy;
			energy.MaxEnergy = p.MaxEnergy;
			energy.NextEnergy = p.NextEnergy;
			energy.GiftCount = p.GiftCount;
			User.AddEnergy = p.AddEnergy;
			User.HasEnergy = p.HasEnergy;
			User.MaxEnergy = p.MaxEnergy;
			User.NextEnergySec = p.NextEnergy;
			User.GiftCount = p.GiftCount;
		}, ok, fail);
	}

	#endregion

	#region Purchases and runs

	public void Net_BuyGoods(int goodsIndex, int extra, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetBuyGoodsInfo buy = NetInOutData.BuyGoodsInfo();
		buy.In_Kid = User.ProviderUid;
		buy.In_GoodsIndex = goodsIndex;
		buy.In_ExtraVal = extra;
		// The key hashes Wid and the goods index, for example "5_3" for Wid 5 and goods 3.
		buy.In_EncryptKey = GetCreateEncryptStringKey(Wid, goodsIndex);
		Send(d => new Protocol_buygoods(Wid, buy.In_Kid, goodsIndex, extra, buy.In_EncryptKey, d, this), p =>
		{
			// The error message is recorded whatever the code, so fail callbacks can show it.
			buy.Out_ErrorMsg = p.ErrorMsg;
			return p.ErrorCode;
		}, p =>
		{
			buy.Out_GoodsIndex = p.GoodsIndex;
			buy.Out_GoodsType = p.Type;
			buy.Out_Balance = p.Balance;
			buy.Out_GameBalance = p.GameBalance;
			// Balance is the cash balance and GameBalance the gold balance.
			User.Cash = p.Balance;
			User.GameMoney = p.GameBalance;
			Users.goodsBonusCash = p.BonusCash;
		}, ok, fail);
	}

	public void Net_GameStart(string kits, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetInOutData.GameStartInfo().PowerUpKitList = kits;
		// The OTP from the reply is stored on GameEndInfo, where Net_GameEnd hands it on; a run's
		// start must succeed before its end is sent.
		Send(d => new Protocol_gamestart(Wid, kits, d, this), p => p.ErrorCode, p => NetInOutData.GameEndInfo().OTP = p.OTP, ok, fail);
	}

	public void Net_GameEnd(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetGameEndInfo end = NetInOutData.GameEndInfo();
		// The same NetGameEndInfo object is handed to the protocol and then receives the results.
		Send(d => new Protocol_gameend(end, d, this), p => p.ErrorCode, p =>
		{
			end.DailyMissionCount = p.DailyMissionCount;
			end.ItemNumber = p.ItemNumber;
			end.Amount = p.Amount;
			end.GoldBalance = p.GoldBalance;
			User.Cash = p.CashBalance;
			Users.gameBonusCash = p.BonusCash;
		}, ok, fail);
	}

	public void Net_CheckRecharge(int productId, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetCheckRechargeInfo check = NetInOutData.CheckRechargeInfo();
		check.In_ProductID = productId;
		// The key hashes Wid and the product id.
		check.In_EncryptKey = GetCreateEncryptStringKey(Wid, productId);
		Send(d => new Protocol_checkrecharge(Wid, productId, check.In_EncryptKey, d, this), p =>
		{
			check.Out_ErrorMsg = p.ErrorMsg;
			return p.ErrorCode;
		}, p =>
		{
			check.Out_Sid = p.Sid;
			check.Out_GoogleKey = p.GoogleKey;
		}, ok, fail);
	}

	public void Net_Recharge(int sid, int chargeMoney, float payMoney, string orderId, string productId, string buyTime, string originalJson, string signature, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetRecharge recharge = NetInOutData.Recharge();
		recharge.In_Sid = sid;
		recharge.In_ChargeMoney = chargeMoney;
		recharge.In_PayMoney = payMoney;
		// The key includes the current time as HHmmss; at 14:05:09 it hashes
		// "140509_<ProviderUid>_<chargeMoney>".
		recharge.In_EncryptKey = GetCreateEncryptStringKey(DateTime.Now.ToString("HHmmss"), User.ProviderUid, chargeMoney);
		recharge.In_RecvPGOrderID = orderId;
		recharge.In_RecvPGProductID = productId;
		recharge.In_RecvPGBuyTime = buyTime;
		recharge.In_OriginalJSon = originalJson;
		recharge.In_Signature = signature;
		Send(d => new Protocol_recharge(Wid, User.ProviderUid, recharge, d, this), p =>
		{
			recharge.Out_ErrorMsg = p.ErrorMsg;
			return p.ErrorCode;
		}, p =>
		{
			recharge.Out_Balance = p.Balance;
			User.Cash = p.Balance;
		}, ok, fail);
	}

	#endregion

	#region Friends and gifts

	public void Net_SendEnergy(int receiveWid, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetSendEnergyInfo send = NetInOutData.SendEnergyInfo();
		send.ReceiveWid = receiveWid;
		// The key hashes the sender's and the receiver's Wid.
		send.EncryptKey = GetCreateEncryptStringKey(Wid, receiveWid);
		Send(d => new Protocol_sendenergy(Wid, receiveWid, send.EncryptKey, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_RequestGift(int receiveWid, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetRequestGiftInfo request = NetInOutData.RequestGiftInfo();
		request.ReceiveWid = receiveWid;
		request.EncryptKey = GetCreateEncryptStringKey(Wid, receiveWid);
		Send(d => new Protocol_requestgift(Wid, receiveWid, request.EncryptKey, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_SetGiftDeny(int denyState, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetInOutData.SetGiftDenyInfo().DenyState = denyState;
		Send(d => new Protocol_setgiftdeny(Wid, denyState, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_SendBoast(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetSendBoast boast = NetInOutData.SendBoast();
		// The caller must fill NetInOutData.SendBoast() first; its fields are read at queue time.
		Send(d => new Protocol_sendboast(boast.sendUserID, boast.receiveUserID, boast.itemIndex, boast.encriptKey, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_Invite(string kid, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		NetInviteInfo invite = NetInOutData.InviteInfo();
		invite.Kid = kid;
		GameEventInfo events = Users.GetGameEventInfo();
		Send(d => new Protocol_invite(Wid, kid, d, this), p => p.ErrorCode, p =>
		{
			// A zero or negative InviteCount updates nothing, but ok still runs because the code
			// was 0.
			if (p.InviteCount <= 0)
				return;
			invite.InviteCount = p.InviteCount;
			invite.RewardHid = p.CharacterIdentifier;
			User.InviteCount = p.InviteCount;
			User.TodayInviteCount = p.InviteTodayCount;
			User.Cash = p.Balance;
			User.GameMoney = p.GoldBalance;
			if (Popup_Event_InviteBonus.CanShow())
				events.ShowPopup_InviteReward();
		}, ok, delegate()
		{
			// ErrorCode was set by Finish just before this wrapper runs, including ERROR_NO_REPLY.
			events.ShowPopup_InviteFailed(ErrorCode);
			if (fail != null) fail();
		});
	}

	public void Net_InviteList(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_invitelist(Wid, d, this), p => 0, p =>
		{
			InviteListInfo invites = Users.GetInviteListInfo();
			invites.ClearInviteListInfo();
			for (int i = 0; i < p.Count(); i++)
				invites.AddInviteListInfo(p.GetInviteUserData(i));
			// Invite totals come from the list reply, whose error code is ignored.
			User.InviteCount = p.InviteCount;
			User.TodayInviteCount = p.InviteTodayCount;
		}, ok, fail);
	}

	public void Net_FriendList(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_friendlist(Wid, d, this), p => 0, p =>
		{
			FriendInfo friends = Users.GetFriendInfo();
			friends.ClearFriendUnitInfos();
			for (int i = 0; i < p.GetFriendInfoDataLength(); i++)
			{
				PFriendInfo info = p.GetFriendInfoData(i);
				FriendUnitInfo friend = new FriendUnitInfo();
				friend.Wid = info.Wid;
				friend.ProviderUid = info.ProviderUid;
				// The reply's NextSendEnergy is stored as NextSendPresent, which
				// CreateFriendRankInfo reads back.
				friend.NextSendPresent = info.NextSendEnergy;
				friend.GiftDeny = info.GiftDeny;
				friend.InviteDeny = info.InviteDeny;
				friends.AddFriendUnitInfo(friend);
			}
		}, ok, fail);
	}

	public void Net_RankingList(DelDataReceiveComplete ok)
	{
		Send(d => new Protocol_friendrank(Wid, d, this), p => 0, p =>
		{
			RankingInfo ranking = Users.GetRankingInfo();
			ranking.ClearRankingUnitInfos();
			for (int i = 0; i < p.GetRankInfoDataLength(); i++)
			{
				PRankInfo info = p.GetRankInfoData(i);
				RankingUnitInfo unit = new RankingUnitInfo();
				unit.IsMe = info.Wid == Wid;
				unit.Wid = info.Wid;
				unit.ProviderUid = info.ProviderUid;
				// The ranking score is FriendRankPoint; there is no fail callback.
				unit.Score = info.FriendRankPoint;
				unit.NextSendEnergy = info.NextSendEnergy;
				unit.NextRequestGift = info.NextRequestGift;
				unit.GiftDeny = info.GiftDeny;
				unit.InviteDeny = info.InviteDeny;
				ranking.AddRankingUnitInfo(unit);
			}
		}, ok, null);
	}

	public void Net_GetFriendsMember(List<string> kids, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// Kids are joined with commas and stored on NetInOutData before sending.
		string friendKids = GetCreateCommaStringKey(kids);
		NetInOutData.GetFriendsMemberInfo().FriendKids = friendKids;
		Send(d => new Protocol_getfriendsmember(friendKids, d, this), p => 0, p =>
		{
			FriendsMemberInfo members = Users.GetFriendsMemberInfo();
			members.ClearFriendsMemberInfo();
			for (int i = 0; i < p.Count(); i++)
			{
				members.AddFriendsMemberInfo(p.GetFriendMemberInfoData(i));
				// The social friend learns the member's ProviderUid and Wid, by which the lobby keeps friends and names them.
				AndroidMng.Instance().AddSocialFriendMapping(p.GetFriendMemberInfoData(i));
			}
		}, ok, fail);
	}

	public void Net_AddFriend(List<string> wids, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		string friendWids = GetCreateCommaStringKey(wids);
		NetInOutData.AddFriendInfo().FriendWids = friendWids;
		// Wids are joined with commas, the same way Net_DelFriend does it.
		Send(d => new Protocol_addfriend(Wid, friendWids, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_DelFriend(List<string> wids, DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		string friendWids = GetCreateCommaStringKey(wids);
		NetInOutData.DelFriendInfo().FriendWids = friendWids;
		Send(d => new Protocol_delfriend(Wid, friendWids, d, this), p => p.ErrorCode, null, ok, fail);
	}

	#endregion

	#region Events

	public void Net_ReviewEventReward(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		// On success only the cash balance is updated.
		Send(d => new Protocol_revieweventreward(Wid, d, this), p => p.ErrorCode, p => User.Cash = p.Balance, ok, fail);
	}

	public void Net_NamingEventReward(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_namingeventreward(User.ProviderUid, d, this), p => p.ErrorCode, null, ok, fail);
	}

	public void Net_CheckinEventReward(DelDataReceiveComplete ok, DelDataReceiveFail fail)
	{
		Send(d => new Protocol_checkineventreward(Wid, d, this), p => p.ErrorCode, p =>
		{
			User.Cash = p.Balance;
			User.GameMoney = p.GoldBalance;
			// The status bar is refreshed after the balances are set, so it shows the new cash.
			MyUICommon.Instance.SetStatusBarCashInfo();
			Users.GetGameEventInfo().checkInEvent_GoodsPackageID = p.GoodsPackageID;
		}, ok, fail);
	}

	#endregion
}
