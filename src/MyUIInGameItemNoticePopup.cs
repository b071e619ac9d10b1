/*
 * Shows a notice for an active-use gacha item. It fills the name label and icon from the item's
 * data, then enables the popup, which recursively switches on panels and widgets and restarts the
 * tweeners beneath it. Disabling walks the same tree and switches them off. OnEndTween disables
 * the popup when it is called.
 */
using UnityEngine;

public class MyUIInGameItemNoticePopup : MyUI {

	[SerializeField] UILabel _itemNameLabel;
	[SerializeField] UISprite _itemIconSprite;
	/// <summary>
	/// {0} receives the gacha type's enum name, so MoreCoin gives Gacha_MoreCoin.
	/// </summary>
	[SerializeField] string _itemIconNameTextFormat = "Gacha_{0}";

	GatchaType _gatchaType;
	public void ShowGatcha(GatchaType gatchaType)
	{
		Gatcha2Data gatchaData = DataManager.GetGatcha2Data(gatchaType);

		// Passive items never produce a notice.
		if (gatchaData.ItemUseType != ItemUseType.Active)
		{
			return;
		}

		if (IsEnabled)
		{
			Gatcha2Data presentNoticePopupGatchaData = DataManager.GetGatcha2Data(_gatchaType);
			
			// While a notice is up, a new item replaces it only if its priority value is not
			// larger; if priority 2 is showing, a 3 is ignored and a 2 or 1 replaces it.
			if (gatchaData.ItemNoticePopupPriority > presentNoticePopupGatchaData.ItemNoticePopupPriority)
			{
				return;
			}
		}

		_gatchaType = gatchaType;
		_itemNameLabel.text = gatchaData.GetGatchaName();
		string iconSpriteName = string.Format(_itemIconNameTextFormat, gatchaType);
		_itemIconSprite.spriteName = iconSpriteName;
		Enable();
	}

	protected override void OnMyEnable()
	{
		EnableWidgets(transform);
	}

	void EnableWidgets(Transform parent)
	{
		UIPanel panel = parent.GetComponent<UIPanel>();
		if (null != panel)
		{
			panel.enabled = true;
		}

		UIWidget widget = parent.GetComponent<UIWidget>();
		if (null != widget)
		{
			widget.enabled = true;
		}

		// Every tweener on the object is reset and restarted, so its animation plays from the
		// start each time the popup opens.
		UITweener[] tweeners = parent.GetComponents<UITweener>();
		if (tweeners != null)
		{
			foreach (var item in tweeners)
			{
				item.Reset();
				item.enabled = true;
			}
		}

		foreach (Transform child in parent)
		{
			EnableWidgets(child);
		}
	}

	protected override void OnMyDisable()
	{
		DisableWidgets(transform);
	}

	void DisableWidgets(Transform parent)
	{
		UIPanel panel = parent.GetComponent<UIPanel>();
		if (null != panel)
		{
			panel.enabled = false;
		}

		UIWidget widget = parent.GetComponent<UIWidget>();
		if (null != widget)
		{
			widget.enabled = false;
		}

		// Only the first tweener found on each object is reset and disabled here.
		UITweener tweener = parent.GetComponent<UITweener>();
		if (null != tweener)
		{
			tweener.Reset();
			tweener.enabled = false;
		}

		foreach (Transform child in parent)
		{
			DisableWidgets(child);
		}
	}

	void OnEndTween(UITweener tweener)
	{
		Disable();
	}
}
