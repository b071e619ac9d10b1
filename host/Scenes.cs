// The host's scenes from Init to the lobby: each scene's root script with the scene objects the code looks up; art is blank.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Hands SceneKit.Scene one builder per scene name. The PopUp scene's builder is the public
	/// PopUp method, which TestScenes also calls directly.
	/// </summary>
	public static void Register()
	{
		// Built first, so that a blank prefab field of these types gets the full popup.
		foreach ((string field, Type type) popup in PopupPrefabs) Popup(popup.type);
		SceneKit.Scene("Init", delegate()
		{
			MyUIInit init = SceneKit.New<MyUIInit>();
			// Named array fields are set before Blanks(init, 9) runs on the script, the same order
			// every scene here keeps.
			SceneKit.Set(init, "m_Background", SceneKit.Blanks<GameObject>(init, "Background", 4));
			SceneKit.Set(init, "m_GameTitles", SceneKit.Blanks<GameObject>(init, "GameTitle", 4));
			SceneKit.Blanks(init, 9);
			SceneKit.Button(init, "OnBtnGuestPlay");
			// The Init scene builds these singletons here, and TestScenes.TestInputChangeCharacter
			// calls InitSingletons on its own.
			InitSingletons();
		});
		SceneKit.Scene("Logo", delegate()
		{
			MyUILogo logo = SceneKit.New<MyUILogo>();
			SceneKit.Set(logo, "m_TitleCard", SceneKit.Blanks<GameObject>(logo, "TitleCard", 4));
			// This asks SceneKit.Asset for the name Popup_OK_Cancel, the same name that
			// InitSingletons and PopupPrefabs use.
			SceneKit.Set(logo, "m_LeavePopUp", Popup(typeof(Popup_OK_Cancel)));
			SceneKit.Blanks(logo, 9);
			// Reads the web popup field after the Blanks call and adds a MyWebView beside that
			// popup.
			SceneKit.Get<Popup_WebView>(logo, "m_Notification_WebPopup").gameObject.AddComponent<MyWebView>();
			SceneKit.Button(logo, "ClickLeaveCancelBtn");
		});
		SceneKit.Scene("SelectAgent", delegate()
		{
			SelectAgent select = SceneKit.Blanks(SceneKit.New<SelectAgent>());
			SceneKit.Button(select, "OnBtnNick");
			SceneKit.Button(select, "OnBtnMaria");
			SceneKit.Button(select, "OnBtnOk");
		});
		SceneKit.Scene("UICommon", delegate()
		{
			MyUICommon common = SceneKit.New<MyUICommon>();
			// The logout button is built under the common root with a Background sprite and a
			// Label label, then stored in _LogOutButton. Blanks runs on what Set returns.
			GameObject logOut = SceneKit.Obj("LogOutButton", common);
			SceneKit.New<UISprite>(logOut.transform, "Background");
			SceneKit.New<UILabel>(logOut.transform, "Label");
			SceneKit.Blanks(SceneKit.Set(common, "_LogOutButton", logOut), 9);
			LobbyObjects.Common(common);
		});
		SceneKit.Scene("MainLobby", delegate()
		{
			MyUIMainLobby lobby = SceneKit.Blanks(SceneKit.New<MyUIMainLobby>(), 9, ("_MyuiSlots", Common.DeckSlotNumber), ("_cupSpriteNames", 3));
			// Passing true includes inactive slots. Only slots already under the lobby at this
			// point get a UIButtonMessage, because LobbyObjects.MainLobby runs afterwards.
			foreach (MyUIMainLobbyHeroDeckSlot slot in lobby.GetComponentsInChildren<MyUIMainLobbyHeroDeckSlot>(true)) slot.gameObject.AddComponent<UIButtonMessage>();
			LobbyObjects.MainLobby(lobby);
		});
		SceneKit.Scene("HeroStore", delegate()
		{
			SceneKit.Asset("MyUIHeroStoreHeroListUnit", delegate()
			{
				MyUIHeroStoreHeroListUnit unit = SceneKit.New<MyUIHeroStoreHeroListUnit>();
				// A touch that moves on the unit drags the list.
				SceneKit.Set(unit, "_dragCamera", unit.gameObject.AddComponent<MyNGUIDragCamera>());
				// Both overlay sprites start inactive, so a new unit shows neither.
				SceneKit.Obj("SpriteAgentLocked", unit).SetActive(false);
				SceneKit.Obj("SpriteComingSoon", unit).SetActive(false);
				return SceneKit.Blanks(unit, 9).gameObject;
			});
			MyUIHeroStore store = SceneKit.Blanks(SceneKit.New<MyUIHeroStore>(), 9, ("_uiGatchaUnits", 5), ("_uiHeroStoreGatchaUnit", 5), ("_uiMissionUnits", 3));
			// Enum.GetValues lists GatchaType in ascending value order. This one array is passed
			// to every gatcha unit.
			GatchaType[] order = (GatchaType[])Enum.GetValues(typeof(GatchaType));
			foreach (MyUIGatchaUnit unit in store.GetComponentsInChildren<MyUIGatchaUnit>(true))
			{
				SceneKit.Set(unit, "_itemOrder", order);
				// TestScenes prints a reel from the spriteName of this UISprite on the anim
				// object.
				SceneKit.Get<Animation>(unit, "anim").gameObject.AddComponent<UISprite>();
			}
			LobbyObjects.HeroStore(store);
		});
		SceneKit.Scene("ReadyLobby", delegate()
		{
			MyUIReadyLobby lobby = SceneKit.Blanks(SceneKit.New<MyUIReadyLobby>(), 9, ("_uiItemListUnits", 5), ("_uiHeroMissionUnits", 3));
			MyUIReadyLobbyItemListUnit[] items = lobby.GetComponentsInChildren<MyUIReadyLobbyItemListUnit>(true);
			// Units are numbered in hierarchy order starting at 1. With five units, the first gets
			// (ItemType)1 and the last gets (ItemType)5.
			for (int i = 0; i < items.Length; i++) SceneKit.Set(items[i], "_itemType", (ItemType)(i + 1));
			// Indexing with [0] throws IndexOutOfRangeException if there is no stat list under the
			// lobby.
			MyUIReadyLobbyStatList stats = lobby.GetComponentsInChildren<MyUIReadyLobbyStatList>(true)[0];
			SceneKit.Get<GameObject>(stats, "ItemSelect2_Stat").AddComponent<ParticleSystem>();
			SceneKit.Get<GameObject>(lobby.GetComponentsInChildren<MyUIReadyLobbyItemList>(true)[0], "ItemSelect2_Item").AddComponent<ParticleSystem>();
			// This unit is looked up before the two new units are added, so it is one that already
			// existed. The three units then cover Gain_crystal, Keep_activity and Keep_item.
			MyUIReadyLobbyStatListUnit first = stats.GetComponentsInChildren<MyUIReadyLobbyStatListUnit>(true)[0];
			SceneKit.Set(first, "_characterStatType", CharacterStatType.Gain_crystal);
			SceneKit.Set(SceneKit.Blanks(SceneKit.New<MyUIReadyLobbyStatListUnit>(stats), 9), "_characterStatType", CharacterStatType.Keep_activity);
			SceneKit.Set(SceneKit.Blanks(SceneKit.New<MyUIReadyLobbyStatListUnit>(stats), 9), "_characterStatType", CharacterStatType.Keep_item);
			LobbyObjects.ReadyLobby(lobby);
		});
		SceneKit.Scene("PopUp", PopUp);
	}

	/// <summary>The Init scene's singletons that live on through the game's scenes (settings, achievements, network popups).</summary>
	public static void InitSingletons()
	{
		// The settings, the achievement manager and the network popup manager are built in that
		// order. The last one gets its two popup prefabs before Blanks runs.
		SceneKit.New<NetworkSettings>();
		SceneKit.New<LanguageSettings>();
		SceneKit.Blanks(SceneKit.New<AchievementManager>());
		NetworkPopUpManager popups = SceneKit.New<NetworkPopUpManager>();
		SceneKit.Set(popups, "prefab_Popup_OK", Popup(typeof(Popup_Ok)));
		SceneKit.Set(popups, "prefab_Popup_OK_Cancel", Popup(typeof(Popup_OK_Cancel)));
		SceneKit.Blanks(popups, 9);
	}

	/// <summary>The PopUp scene's popup manager with its popup prefabs.</summary>
	public static void PopUp()
	{
		PopupManager manager = SceneKit.New<PopupManager>();
		foreach ((string field, Type type) popup in PopupPrefabs) SceneKit.Set(manager, popup.field, Popup(popup.type));
		SceneKit.Blanks(manager, 9);
	}

	/// <summary>
	/// Pairs each prefab field name with a popup script type. The asset name comes from the type,
	/// so prefab_Popup_ChangeHeroDeck gets the Popup_HeroDeck asset.
	/// </summary>
	static readonly (string, Type)[] PopupPrefabs =
	{
		("prefab_Popup_Common", typeof(Popup_Common)), ("prefab_Popup_Common_Buy", typeof(Popup_Common_Buy)),
		("prefab_Popup_GatchaInfo", typeof(Popup_GatchaInfo)), ("prefab_Popup_BuyGold", typeof(Popup_BuyGold)),
		("prefab_Popup_BuyShieldPoint", typeof(Popup_BuyShieldPoint)), ("prefab_Popup_BuyCash", typeof(Popup_BuyCash)),
		("prefab_Popup_OK", typeof(Popup_Ok)), ("prefab_Popup_OK_Cancel", typeof(Popup_OK_Cancel)),
		("prefab_Popup_GiftCashToFriend", typeof(Popup_GiftCashToFriend)), ("prefab_Popup_Option", typeof(Popup_Option)),
		("prefab_Popup_ChangeHeroDeck", typeof(Popup_HeroDeck)), ("prefab_Popup_GatchaFirst", typeof(Popup_GatchaFirst)),
		("prefab_Popup_GatchaSelect", typeof(Popup_GatchaSelect)), ("prefab_Popup_RewardWeeklyRanking", typeof(Popup_RewardWeeklyRanking)),
		("prefab_Popup_Event_Naming", typeof(Popup_Event_Naming)), ("prefab_Popup_Event_PlayDistance", typeof(Popup_Event_PlayDistance)),
		("prefab_Popup_Event_Review", typeof(Popup_Event_Review)), ("prefab_Popup_Event_InviteBonus", typeof(Popup_Event_InviteBonus)),
		("prefab_Popup_Event_DailyBonus", typeof(Popup_Event_DailyBonus)), ("prefab_Popup_Event_TG", typeof(Popup_TgEvent)),
		("prefab_Popup_Event_TG_EnchantHero", typeof(Popup_Event_TG_EnchantHero)), ("prefab_Popup_Event_TG_HeroToken", typeof(PopUp_Event_TG_TrialToken)),
		("prefab_Popup_Event_EventRecharge", typeof(Popup_Event_EventRecharge)), ("prefab_Popup_Deck_HeroChange", typeof(Popup_DeckController)),
		("prefab_Popup_Event_CheckIn", typeof(Popup_Event_CheckIn)), ("prefab_Popup_Event_CheckIn_Today", typeof(Popup_Event_CheckIn_Today)),
	};

	public static GameObject Popup<T>() where T : Component { return Popup(typeof(T)); }

	/// <summary>A popup prefab: its script on the root with blank art and the "Title" child the code looks up.</summary>
	public static GameObject Popup(Type type)
	{
		// SceneKit.Asset is keyed by the type's name. The builder makes a root with that name,
		// adds its Title child and the script, blanks the script with LobbyObjects.PopupSizes,
		// then passes the root to LobbyObjects.Popup.
		return SceneKit.Asset(type.Name, delegate()
		{
			GameObject popup = SceneKit.Obj(type.Name);
			SceneKit.Obj("Title", popup.transform);
			SceneKit.Blanks(popup.AddComponent(type), 9, LobbyObjects.PopupSizes);
			LobbyObjects.Popup(popup);
			return popup;
		});
	}
}
