/*
 * Shows a single line of notification text. Close hides the label parent and runs the optional
 * close callback. It then advances PopupManager if present, otherwise the in-game popup manager,
 * notifies NetworkPopUpManager, and destroys the object. Escape, OnBtn1 and CancelBtn all end in
 * Close.
 */
using UnityEngine;

public class Popup_NotificationAlert_param
{
    public string _contents;
    /// <summary>
    /// Runs inside Close before the popup queue advances, so it runs before the next popup is
    /// shown.
    /// </summary>
    public Delegate_PopUp_NotificationAlert Close_del;

    public Popup_NotificationAlert_param()
    {
        this._contents = string.Empty;
        this.Close_del = null;
    }
}

public class Popup_NotificationAlert : MyUIRoot
{
    [SerializeField]
    UILabel _nofiticationLabel = null;

    [SerializeField]
    GameObject _LabelParent = null;
    public Popup_NotificationAlert_param popup_param;

    private void Awake()
    {

    }

    public void Show(object param)
    {
        // Reactivated here because Close deactivates it.
        _LabelParent.SetActive(true);
        popup_param = param as Popup_NotificationAlert_param;


        SetUI();
    }

    public void Close()
    {
        _LabelParent.SetActive(false);

        if (popup_param != null && popup_param.Close_del != null)
        {
            popup_param.Close_del();
        }

        // Only one manager is advanced; the in-game manager is used only when
        // PopupManager.Instance is null.
        if (null != PopupManager.Instance)
        {
            PopupManager.Instance.ShowPopupNext();
            PopupManager.Instance.PopUpDestroyCount();
        }
        else if (null != MyUIInGamePopupManager.Instance)
        {
            MyUIInGamePopupManager.Instance.ShowPopupNext();
            MyUIInGamePopupManager.Instance.PopUpDestroyCount();
        }

        if (null != NetworkPopUpManager.Instance)
        {
            NetworkPopUpManager.Instance.OnClosePopup(this.gameObject);
        }

        Destroy(this.gameObject);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Close();
        }
    }

    private void SetUI()
    {
        // With a null parameter the label keeps its existing text.
        if (popup_param != null)
        {
            _nofiticationLabel.text = popup_param._contents;
        }
    }


    void OnBtn1()
    {
        Close();
    }

    private void CancelBtn()
    {
        Close();
    }

}
