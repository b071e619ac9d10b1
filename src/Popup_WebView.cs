/*
 * Popup that shows a URL in the MyWebView component on the same GameObject. Show keeps the
 * parameter and opens the page. Close hides the web view, runs the optional Close_del callback,
 * moves on whichever popup queue exists, notifies NetworkPopUpManager and destroys the object. OK,
 * cancel and Escape all go through Close.
 */
using System;
using UnityEngine;

public class Popup_WebView_param
{
    public string _webURL;
    public Delegate_PopUp_WebView Close_del;

    public Popup_WebView_param()
    {
        this._webURL = string.Empty;
        this.Close_del = null;
    }
}

public class Popup_WebView : MyUIRoot
{
    public Popup_WebView_param popup_param;

    private void Awake()
    {
    }

    public void Show(object param)
    {
        this.popup_param = (param as Popup_WebView_param);
        this.SetUI();
    }

    public void Close()
    {
        base.GetComponent<MyWebView>().Hide();
        // The callback runs before the queue moves on and before the object is destroyed.
        if (this.popup_param != null && this.popup_param.Close_del != null)
        {
            this.popup_param.Close_del.Invoke();
        }
        // Only one queue moves on; the in-game manager is used only when there is no PopupManager
        // instance.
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
            NetworkPopUpManager.Instance.OnClosePopup(base.gameObject);
        }
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.Close();
        }
    }

    private void SetUI()
    {
        // Without a parameter, no page is loaded.
        if (this.popup_param != null)
        {
            base.GetComponent<MyWebView>().Show(this.popup_param._webURL);
        }
    }

    private void OnBtn1()
    {
        this.Close();
    }

    private void CancelBtn()
    {
        this.Close();
    }
}
