using System;
using UnityEngine;
using Xunit;

/// <summary>Lobby jobs as a player types them from the start.</summary>
[Collection("Engine")]
public class LobbyTests
{
	/// <summary>
	/// Calls GetUserInfo on every read rather than caching it, so conditions polled by Wait see
	/// values set after later server answers.
	/// </summary>
	static UserInfo User { get { return MyApplication.Instance.UserInfoManager.GetUserInfo(); } }

	/// <summary>Starts the game, runs it to the lobby, does the job there and checks that no script threw.</summary>
	static void InLobby(Action<HostSession> job)
	{
		using (HostSession game = new HostSession())
		{
			game.ToLobby();
			job(game);
			// Checked inside the using, so errors thrown while the job ran frames are counted; if
			// an assertion in the job fails first, this check is never reached.
			Assert.Empty(Engine.Exceptions);
		}
	}

	static void Wait(HostSession game, Func<bool> done, string what) { Assert.True(game.Until(done, 20f), what); }

	/// <summary>Buys the hero the store opens at (Winter Soldier, a jump hero) with the member's crystals, closes its gacha popup and tries it out.</summary>
	static void BuyHeroWithCrystals(HostSession game)
	{
		// Confirms the crystal purchase, then dismisses the gacha popup and the result popup,
		// which opens the hero try-out.
		game.Tap("MyUIMainLobby.OnBtnHeroStore", "MyUIHeroStore.OnBtnBuyHeroByCrystal", "Popup_OK_Cancel.OnBtn1", "Popup_GatchaFirst.CancelBtn", "Popup_Ok.OnBtn1");
		Wait(game, () => MyUIShopInfo.Instance != null, "try-out");
		game.Tap("MyUIShopInfo.OnBtnClose");
		Wait(game, () => Play.Instance == null, "try-out closed");
	}

	[Fact]
	public void PlayerPicksTheAgentAndTheServerKeepsIt()
	{
		using (HostSession game = new HostSession())
		{
			// Run must return the name SelectAgent within its 60-second limit before the Maria and
			// OK buttons are tapped.
			Assert.Equal("SelectAgent", Program.Run("SelectAgent", TimeSpan.FromSeconds(60)));
			game.Tap("SelectAgent.OnBtnMaria", "SelectAgent.OnBtnOk");
			Assert.True(game.PacedUntil(() => MyUICommon.Instance != null, 20f), "lobby");
			// Reads CurrentAgent from the server's answer to gameuserlogin for this member's wid,
			// so the choice is checked on the server side, not only in the client.
			Assert.Equal((int)CharacterType.MariaHill, game.Post("gameuserlogin", "wid=" + User.Wid).GetProperty("CurrentAgent").GetInt32());
		}
	}

	[Fact]
	public void HeroStoreListIsDraggedToTheNextHero()
	{
		InLobby(delegate(HostSession game)
		{
			game.Tap("MyUIMainLobby.OnBtnHeroStore", "drag MyUIHeroStoreHeroListUnit 200 0");
			// A 200-unit drag of a list unit must move the store's current hero to Falcon within
			// one second.
			Assert.True(game.Until(() => MyUIHeroStore.Instance.CurrentCharacterType == CharacterType.Falcon, 1f));
		});
	}

	[Fact]
	public void HeroStoreOpensFromTheLobbyAndEscapeGoesBack()
	{
		InLobby(delegate(HostSession game)
		{
			game.Type("MyUIMainLobby.OnBtnHeroStore");
			Assert.True(game.Logged("GUI_Tap_Lobby_HeroShop"));
			game.Type("esc");
			// Escape is handled over later frames, so the log is polled for OnBtnBack instead of
			// being checked once.
			Assert.True(game.Until(() => game.Logged("OnBtnBack"), 1f));
		});
	}

	[Fact]
	public void HeroIsBoughtWithGoldOnceTwoGoldPacksMakeUpForTooLittle()
	{
		InLobby(delegate(HostSession game)
		{
			game.Tap("MyUIMainLobby.OnBtnHeroStore", "MyUIHeroStore.OnBtnBuyHeroByGold", "Popup_OK_Cancel.OnBtn1", "Popup_BuyGold.OnBtn1", "Popup_OK_Cancel.OnBtn1");
			// Too little gold sends no hero purchase: the gold shop opens, and its first pack is bought.
			Wait(game, () => User.GameMoney == 2000 && User.Cash == 20, "first gold pack");
			// The first buygoods request is the gold pack, gid 1, not the hero.
			Assert.Equal("1", game.Server.LastRequest("buygoods")["gid"]);
			game.Tap("Popup_Ok.OnBtn1", "MyUICommon.OnBtnBuyGold", "Popup_BuyGold.OnBtn1", "Popup_OK_Cancel.OnBtn1");
			// The second pack adds 1000 gold (2000 to 3000) for 10 crystals (20 to 10).
			Wait(game, () => User.GameMoney == 3000 && User.Cash == 10, "second gold pack");
			game.Tap("Popup_Ok.OnBtn1", "MyUIHeroStore.OnBtnBuyHeroByGold", "Popup_OK_Cancel.OnBtn1");
			// The hero takes all 3000 gold, so GameMoney must reach exactly 0.
			Wait(game, () => User.GameMoney == 0 && game.Logged("WinterSoldier_Purchase_gold_complete"), "hero bought");
			// The latest buygoods is now the hero purchase, gid 138, which replaced the packs'
			// gid.
			Assert.Equal("138", game.Server.LastRequest("buygoods")["gid"]);
		});
	}

	[Fact]
	public void EnergyPackIsBoughtWithCrystals()
	{
		InLobby(delegate(HostSession game)
		{
			game.Tap("MyUICommon.OnBtnBuyShieldPoint", "Popup_BuyShieldPoint.OnBtn1", "Popup_OK_Cancel.OnBtn1");
			// Cash 25 means the pack cost 5 crystals.
			Wait(game, () => User.HasEnergy == 10 && User.Cash == 25, "energy pack");
		});
	}

	[Fact]
	public void CrystalShopListsItsPacksAndAnUnpaidPurchaseGrantsNothing()
	{
		InLobby(delegate(HostSession game)
		{
			game.Tap("MyUICommon.OnBtnBuyCrystal");
			// Each pack shows the crystals its product code names.
			string[] shown = Array.ConvertAll(((Popup_BuyCash)UnityEngine.Object.FindObjectOfType(typeof(Popup_BuyCash))).GetComponentsInChildren<UILabel>(true), l => l.text);
			// The labels were read with inactive children included, so hidden labels count as
			// shown.
			foreach (string crystals in new[] { "11", "60", "135", "375", "675" }) Assert.Contains(crystals, shown);
			game.Tap("Popup_BuyCash.OnBtn1");
			Wait(game, () => game.Logged("Cash : BuyGoodsCallBackFailed"), "purchase refused");
			// The purchase stops after checkrecharge for product 70001; recharge is never sent,
			// and cash stays at 30.
			Assert.Equal("70001", game.Server.LastRequest("checkrecharge")["pid"]);
			Assert.Null(game.Server.LastRequest("recharge"));
			Assert.Equal(30, User.Cash);
		});
	}

	[Fact]
	public void BoughtHeroIsPutInTheDeckAndSaved()
	{
		InLobby(delegate(HostSession game)
		{
			BuyHeroWithCrystals(game);
			// The lobby's hero list is built again, the bought hero's card among them.
			MyUIMainLobbyHeroList list = (MyUIMainLobbyHeroList)UnityEngine.Object.FindObjectOfType(typeof(MyUIMainLobbyHeroList));
			// SceneKit.Get reads the list's _uiUnits field by name.
			Assert.Contains(SceneKit.Get<System.Collections.Generic.List<MyUIMainLobbyHeroListUnit>>(list, "_uiUnits"), unit => unit.CharacterType == CharacterType.WinterSoldier);
			// The second page of the deck editor holds the heroes sorted 11 to 19; Winter Soldier is its ninth cell.
			game.Tap("MyUIHeroStore.OnBtnBack", "MyUIMainLobby.MyDeckSetting", "Popup_DeckController.SetRightPage", "Popup_HeroDeckListUnit.SelectListHero 8",
				"Popup_DeckController.CancelBtn");
			// The null check comes first so the indexer is never used on a missing request.
			Wait(game, () => game.Server.LastRequest("setherodeck") != null && game.Server.LastRequest("setherodeck")["j"] == "38,0,0,0", "deck saved");
			// The bought hero must sit in slot 0 of the jump deck.
			Assert.Equal(CharacterType.WinterSoldier, User.DeckListInfo.GetDeckInfo(HeroType.jump).GetHeroAt(0));
		});
	}

	[Fact]
	public void ReadyLobbyItemAndStatAreBoughtThenARunIsPausedAndQuit()
	{
		InLobby(delegate(HostSession game)
		{
			game.Tap("MyUIMainLobby.OnBtnHeroStore", "MyUIHeroStore.OnBtnStartGame", "MyUIReadyLobbyItemListUnit.OnBtnSelect", "MyUIReadyLobbySelectedItemInfo.OnBtnBuy");
			Wait(game, () => User.GameMoney == 700 && User.ItemListInfo.GetItemInfo(ItemType.WaspWing).Amount == 1, "item bought");
			game.Tap("MyUIReadyLobbyStatListUnit.OnBtnSelect", "MyUIReadyLobbySelectedStatInfo.OnBtnUpgrade");
			// Upgrading the ore rate to level 1 costs 500 gold (700 to 200).
			Wait(game, () => User.GameMoney == 200 && User.OreRateLevel == 1, "stat bought");
			game.Tap("MyUIReadyLobby.OnBtnStartGame");
			Wait(game, () => Play.Instance != null && MyUILoading.Instance == null && Play.Instance.IsPlaying(), "run started");
			// "p" pauses the run; the pause popup's ready-lobby button and OK leave it.
			game.Tap("p", "InGamePopUpPause.LoadSceneReadyLobby", "Popup_OK_Cancel.OnBtn1");
			Wait(game, () => MyUIReadyLobby.Instance != null && Play.Instance == null, "back in the lobby");
		});
	}

	[Fact]
	public void OptionsAreSaved()
	{
		InLobby(delegate(HostSession game)
		{
			game.Tap("MyUICommon.OnBtnOption", "Popup_Option.OnBtn2", "Popup_Option.CancelBtn");
			Assert.Equal("false", PlayerPrefs.GetString("BGM"));
			// Turning BGM off both saves the string "false" and mutes its audio category.
			Assert.Equal(0f, SingletonMonoBehaviour<AudioController>.Instance._GetCategory("BGM").Volume);
		});
	}

	[Fact]
	public void HelpAndMailBoxOpenFromTheStatusBar()
	{
		InLobby(delegate(HostSession game)
		{
			game.Tap("MyUICommon.OnBtnHelp", "HelpPopup.NavigateRight", "MyUICommon.OnBtnMail");
			Assert.True(game.Logged("GUI_Tap_Help") && game.Logged("Showing mail list popup."));
		});
	}

	[Fact]
	public void QuitPopupsOkQuitsTheGame()
	{
		InLobby(delegate(HostSession game)
		{
			game.Tap("MyUIMainLobby.OnBtnHeroStore", "MyUIHeroStore.OnBtnBack", "esc", "Popup_OK_Cancel.OnBtn1");
			// The test waits for Engine.QuitRequested to be set.
			Wait(game, () => Engine.QuitRequested, "quit");
		});
	}

	[Fact]
	public void HeroTryOutOpensFromTheHeroList()
	{
		InLobby(delegate(HostSession game)
		{
			game.Tap("MyUIMainLobby.OnBtnHeroStore", "MyUIHeroStoreHeroListUnit.OnBtnHeroInfoUnit 18");
			// The try-out runs as a PlayShopInfo play, opened from the list unit at index 18.
			Wait(game, () => Play.Instance is PlayShopInfo && MyUIShopInfo.Instance != null, "try-out");
			game.Tap("MyUIShopInfo.OnBtnClose");
			// All three must be gone before the test ends, so the exception check covers the
			// teardown.
			Wait(game, () => Play.Instance == null && MyUIInGame.instance == null && MyUIShopInfo.Instance == null, "try-out closed");
		});
	}
}
