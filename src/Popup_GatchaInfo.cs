/*
 * Info popup with a title/contents parameter that starts empty. Show only stores the cast
 * parameter. Both Escape and the cancel button close the popup through PopupManager, which shows
 * the next popup and updates its count before this object is destroyed.
 */
using UnityEngine;

public class PopUp_Gatcha_param
{
    public string _title;
    public string _contents;

    public PopUp_Gatcha_param()
    {
        _title = string.Empty;
        _contents = string.Empty;
    }
}

public class Popup_GatchaInfo : APopup
{
    [SerializeField]
    private Transform CancelButton;

    public PopUp_Gatcha_param popup_param;
    void Awake()
    {
    }

    public void Show(object param)
    {
        popup_param = param as PopUp_Gatcha_param;
    }

    /// <summary>
    /// 팝업창 닫기
    /// <para>PopupManager와 연계해서 사용해야한다.</para>
    /// </summary>
    public void Close()
    {
        PopupManager.Instance.ShowPopupNext();
        PopupManager.Instance.PopUpDestroyCount();
        Destroy(gameObject);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }

    protected override void OverridedCancelBtn()
    {
        Close();
    }
}
