// The lobby's scene objects and popup settings that the host's scenes (Scenes) add: the status bar's energy icons and text formats, the ranking's formats, the UI camera, the mail box, help, gift, invite and hero info popups; art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class LobbyObjects
{
	/// <summary>Help pages, each an indicator child "page1".."pageN" (HelpPopup).</summary>
	public const int HelpPages = 5;

	/// <summary>Crystals the server's daily bonus pays on each day, which the daily bonus popup shows.</summary>
	public static int DailyCrystal;

	/// <summary>UICommon: the status bar's five energy icons and formats, and the UI camera and popups that it and the lobby screens call by Instance.</summary>
	public static void Common(MyUICommon common)
	{
		RunPrefabs.Set(SceneKit.Get<MyUIMainLobbyGold>(common, "_uiGold"), "_goldTextFormat", "{0}");
		RunPrefabs.Set(SceneKit.Get<MyUIMainLobbyCrystal>(common, "_uiCrystal"), "_crystalTextFormat", "{0}");
		MyUIMainLobbyShieldPoint energy = SceneKit.Get<MyUIMainLobbyShieldPoint>(common, "_uiShieldPoint");
		RunPrefabs.Set(energy, "_pointObjects", SceneKit.Blanks<GameObject>(energy, "Point", 5), "_surplusPointTextFormat", "+{0}", "_pointRemainTimeTextFormat", "{0}:{1:00}");
		SceneKit.New<Camera>(null, "UICamera").gameObject.AddComponent<UICamera>();
		HelpPopup help = SceneKit.New<HelpPopup>();
		SceneKit.Blanks(help.gameObject.AddComponent<GMPageControll>());
		SceneKit.Set(SceneKit.Blanks(help, 9), "pageCount", HelpPages);
		UIMyDraggablePanelForHelp helpPanel = SceneKit.Get<UIMyDraggablePanelForHelp>(help, "m_UIdraggablePanel");
		helpPanel.gameObject.AddComponent<MySpringPanel>();
		// The shown help's pages, which a touch that moves drags.
		SceneKit.Set(SceneKit.New<UIMyDragPanelContents>(SceneKit.Get<GameObject>(help, "_PopHelp").transform), "draggablePanel", helpPanel);
		GameObject pages = SceneKit.Get<GameObject>(help, "_PagePanel");
		for (int page = 1; page <= HelpPages; page++) SceneKit.Obj("page" + page, pages.transform).SetActive(page == 1);
		SceneKit.Blanks(SceneKit.New<MailBox>(), 9);
		SceneKit.Blanks(SceneKit.New<FriendsGift>(), 9);
		SceneKit.Blanks(SceneKit.New<FriendsInvite>(), 9);
		SceneKit.Blanks(SceneKit.New<ShopInfoPopup>(), 9);
	}

	/// <summary>MainLobby: the ranking's time left to the week's end, its friend rows' rank, score and time-to-next-gift formats (the gift time goes before a sentence), and the hero list's card.</summary>
	public static void MainLobby(MyUIMainLobby lobby)
	{
		MyUIMainLobbyRanking ranking = SceneKit.Get<MyUIMainLobbyRanking>(lobby, "_uiRanking");
		RunPrefabs.Set(ranking, "_rankingRemainTimeTextFormatDay", "{0}d {1}h {2}m", "_rankingRemainTimeTextFormatHour", "{0}h {1}m", "_rankingRemainTimeTextFormatMinute", "{0}m");
		RunPrefabs.Set(SceneKit.Get<MyUIMainLobbyRankingUnitFriend>(ranking, "_rankingUnitFriendAsset"), "_rankTextFormat", "{0}", "_scoreTextFormat", "{0}",
			"_rankingRemainTimeTextFormatHour", "{0}h {1:00}m {2:00}s ", "_rankingRemainTimeTextFormatMinute", "{0}m {1:00}s ", "_rankingRemainTimeTextFormatSecond", "{0}s ");
		// A hero card of the lobby list holds the HeroItem that draws coming-soon heroes as silhouettes; it lays the card
		// out on a carousel table, which the host has none of, so it is off.
		SceneKit.Get<MyUIMainLobbyHeroListUnit>(SceneKit.Get<MyUIMainLobbyHeroList>(lobby, "_uiHeroList"), "_uiUnitAsset").gameObject.AddComponent<HeroItem>().enabled = false;
	}

	/// <summary>HeroStore: the hero list shows three units at a time, cells 200 apart; its scroll snap moves the list's draggable camera.</summary>
	public static void HeroStore(MyUIHeroStore store)
	{
		MyUIHeroStoreHeroList list = SceneKit.Get<MyUIHeroStoreHeroList>(store, "_uiHeroList");
		UIDraggableCameraForMainLobby camera = SceneKit.Get<UIDraggableCameraForMainLobby>(list, "_draggableCamera");
		MyNGUIScrollSnap snap = camera.gameObject.AddComponent<MyNGUIScrollSnap>();
		RunPrefabs.Set(snap, "_draggableCamera", camera, "_width", 200f, "_springStrength", 8f, "_uiGrid", SceneKit.Get<UIGrid>(list, "_heroListGrid"));
		RunPrefabs.Set(list, "_selectionNumber", 3, "_scrollSnap", snap);
	}

	/// <summary>ReadyLobby: stats go up to the CharacterStat table's last level, the panels' text formats, and a cursor of its own for each list.</summary>
	public static void ReadyLobby(MyUIReadyLobby lobby)
	{
		RunPrefabs.Set(lobby.GetComponentsInChildren<MyUIReadyLobbySelectedStatInfo>(true)[0], "LimiteLevel", 5, "_titleTextFormat", "{0}", "_priceTextFormat", "{0}", "_levelTextFormat", "{0}");
		RunPrefabs.Set(lobby.GetComponentsInChildren<MyUIReadyLobbySelectedItemInfo>(true)[0], "_titleTextFormat", "{0}", "_priceTextFormat", "{0}");
		foreach (MyUI list in new MyUI[] { lobby.GetComponentsInChildren<MyUIReadyLobbyStatList>(true)[0], lobby.GetComponentsInChildren<MyUIReadyLobbyItemList>(true)[0] })
			SceneKit.Set(list, "_cursor", SceneKit.Blanks(SceneKit.New<MyUICursor>(list)));
	}

	/// <summary>Array lengths of the popup prefabs: five goods slots and gacha abilities, a week of check-in days and their bonuses and of daily bonus days, the distance event's two track ends and three marks, the deck's slots, the weekly reward's rows (one a rank the server rewards), ten list cells of four state panels, the invite bonus's four rewards.</summary>
	public static readonly (string, int)[] PopupSizes =
	{
		("_minSizes", 3), ("_Btn_Label", 5), ("_Contents_Label", 5), ("_Btn_Buy", 5),
		("_gatchaSprite", 5), ("_gatchaGradeSprite", 5), ("_gatchaPurpleSprite", 5), ("_gatchaSpriteNew", 5), ("_gatchaGradeSpriteNew", 5),
		("_gatchaPurpleSpriteNew", 5), ("_gatchaSpriteOld", 5), ("_gatchaGradeSpriteOld", 5), ("_gatchaPurpleSpriteOld", 5),
		("m_DayUnitList", 7), ("m_BonusList", 7), ("_DailySprites", 7), ("m_Progress_Point_Pos", 2), ("m_CompleteList", 3), ("m_CompleteScaleTweenList", 3), ("m_EventPointList", 3),
		("_DeckUnits", global::Common.DeckSlotNumber), ("rewardList", 3), ("m_Transform", 10), ("_Panel", 4), ("rewardItemList", 4),
	};

	/// <summary>A popup prefab's settings past its blanks: the gacha abilities' sprites, the deck editor's page dots, text formats, the OK button's label, the daily bonus's day cells and what each day pays.</summary>
	public static void Popup(GameObject popup)
	{
		foreach (Popup_GatchaFirst first in popup.GetComponents<Popup_GatchaFirst>()) Sprites(first, "_gatchaSprite", "_gatchaGradeSprite", "_gatchaPurpleSprite");
		foreach (Popup_GatchaSelect select in popup.GetComponents<Popup_GatchaSelect>())
			Sprites(select, "_gatchaSpriteNew", "_gatchaGradeSpriteNew", "_gatchaPurpleSpriteNew", "_gatchaSpriteOld", "_gatchaGradeSpriteOld", "_gatchaPurpleSpriteOld");
		if (popup.GetComponent<Popup_GatchaFirst>() != null || popup.GetComponent<Popup_GatchaSelect>() != null)
			foreach (UISprite sprite in popup.GetComponentsInChildren<UISprite>(true))
			{
				sprite.atlas = GatchaAtlas();
				if (string.IsNullOrEmpty(sprite.spriteName)) sprite.spriteName = "grade_E";
			}
		if (popup.GetComponent<Popup_DeckController>() != null) SceneKit.Blanks(popup.AddComponent<GMPageControll>());
		foreach (Popup_BuyGold gold in popup.GetComponents<Popup_BuyGold>()) RunPrefabs.Set(gold, "stringFormatContents", "{0}");
		foreach (Popup_Option option in popup.GetComponents<Popup_Option>()) RunPrefabs.Set(option, "_versionTextFormat", "{0}", "_userIDTextFormat", "{0}");
		foreach (MyUIPopup_HighRecord record in popup.GetComponents<MyUIPopup_HighRecord>()) RunPrefabs.Set(record, "stringFormats", "{0}");
		foreach (Popup_Ok ok in popup.GetComponents<Popup_Ok>()) SceneKit.Get<UILabel>(ok, "_oneButtonLabel").text = "OK";
		foreach (Popup_Event_DailyBonus daily in popup.GetComponents<Popup_Event_DailyBonus>())
		{
			foreach (GameObject day in daily._DailySprites) SceneKit.Blanks(day.AddComponent<DailySprite>());
			daily._rewards = Enumerable.Repeat(DailyCrystal, daily._DailySprites.Length).ToArray();
		}
	}

	/// <summary>The gacha popups' atlas, whose sizes the grade sprites are scaled by: the grades (as the average and as each ability names them) and each hero's store picture, all the same size.</summary>
	static UIAtlas GatchaAtlas()
	{
		return SceneKit.Asset("GatchaAtlas", delegate()
		{
			UIAtlas atlas = SceneKit.New<UIAtlas>(null, "GatchaAtlas");
			List<string> names = new List<string> { "grade_" };
			foreach (string grade in Enum.GetNames(typeof(GatchaGradeType2))) names.AddRange(new[] { "grade_" + grade, "grade_" + grade.ToUpperInvariant() });
			foreach (string hero in Enum.GetNames(typeof(CharacterType))) names.Add(hero + "_storeselect");
			foreach (string name in names) atlas.spriteList.Add(new UIAtlas.Sprite { name = name, outer = new Rect(0f, 0f, 64f, 64f), inner = new Rect(0f, 0f, 64f, 64f) });
			return atlas.gameObject;
		}).GetComponent<UIAtlas>();
	}

	static void Sprites(Component owner, params string[] fields)
	{
		foreach (string field in fields)
			foreach (GameObject go in SceneKit.Get<GameObject[]>(owner, field)) go.AddComponent<UISprite>();
	}
}
