/*
 * Single-button OK popup. Show stores a Popup_OK_param, then SetText fills the title and contents
 * and hides the Title child when the title is empty. SetUI sizes the background from the contents
 * label and clamps it to a preset minimum. It also pins the close button to the top-right corner
 * and the button panel to the bottom edge, shifts the labels and toggles the icon. Close advances
 * PopupManager if present, otherwise the in-game manager, notifies NetworkPopUpManager and
 * destroys the object. OnBtn1 closes and then runs Value1_del and ValueDeck_del; CancelBtn runs
 * only Value1_del, before closing.
 */
using UnityEngine;

public class Popup_OK_param
{
    public string _title;
    public string _contents;

    public string _ButtonLabelText;

    /// <summary>
    /// Passed as-is to ValueDeck_del when the OK button is pressed.
    /// </summary>
    public object ValueDeck_param;

    public int UpdateTransform_param;
    public float ContentsOffset_param;
    public float TitleOffset_param;
    /// <summary>
    /// Added to the button panel's y after it is pinned to the background's bottom edge.
    /// </summary>
    public float ButtonPanelOffset_Param;
    public float ButtonLabelOffset;


    public int enableIcon;

    public Delegate_PopUp_OK Value1_del;
    /// <summary>
    /// Both delegates may be set; OnBtn1 runs Value1_del first and this one second.
    /// </summary>
    public Delegate_PopUp_OK_Deck ValueDeck_del;

    public Popup_OK_param()
    {
        this._title = string.Empty;
        this._contents = string.Empty;

        this._ButtonLabelText = string.Empty;

        this.ValueDeck_param = null;

        this.UpdateTransform_param = 0;
        this.ContentsOffset_param = 0.0f;
        this.TitleOffset_param = 0.0f;
        this.ButtonPanelOffset_Param = 0.0f;


        this.enableIcon = 0;

        this.ButtonLabelOffset = 0.0f;

        this.Value1_del = null;
        this.ValueDeck_del = null;
    }
}

public class Popup_Ok : MyUIRoot
{
    [SerializeField]
    Transform CancelButton = null;

    [SerializeField]
    Vector2 _CancelButtonOffset;
    [SerializeField]
    Vector2 _contentsMargin;
    [SerializeField]
    Vector2 _contentsOffset;
    [SerializeField]
    Vector2 _titleOffset;

    /// <summary>
    /// Indexed by UpdateTransform_param, which must be within bounds.
    /// </summary>
    [SerializeField]
    Vector2[] _minSizes;

    [SerializeField]
    UIPanel _buttonPanel;
    [SerializeField]
    Vector2 _ButtonPanelOffset;

    [SerializeField]
    UISprite _IconSprite;
    [SerializeField]
    UILabel _oneButtonLabel;
    [SerializeField]
    UISprite _bgSprite;
    [SerializeField]
    UILabel _contentsLabel;
    [SerializeField]
    UILabel _titleLabel;


    public Popup_OK_param popup_param;

    void Awake()
    {
    }

    public void Show(object param)
    {
        // SetText dereferences popup_param unchecked, so a parameter of another type throws there.
        popup_param = param as Popup_OK_param;

        Debug.Log("Setting OK-popup text.");
        SetText();

        Debug.Log("Setting OK-popup UI.");
        SetUI();
    }

    public void Close()
    {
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

    void Update()
    {
        // Escape calls Close directly, so neither Value1_del nor ValueDeck_del runs on this path.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Close();
        }
    }


    private void SetUI()
    {
        if (popup_param != null)
        {
            int index = popup_param.UpdateTransform_param;

            Vector2 minSize = _minSizes[index];

            Vector3 bgScale = _bgSprite.transform.localScale;
            bgScale.x = _contentsLabel.transform.localScale.x * _contentsLabel.relativeSize.x + _contentsMargin.x * 1.5f;
            bgScale.y = _contentsLabel.transform.localScale.y * _contentsLabel.relativeSize.y + _contentsMargin.y;

            if (bgScale.x < minSize.x)
            {
                bgScale.x = minSize.x;
            }

            if (bgScale.y < minSize.y)
            {
                bgScale.y = minSize.y;
            }

            _bgSprite.transform.localScale = bgScale;

            // Same corner rule as the background: half width or height minus _CancelButtonOffset.
            CancelButton.localPosition = new Vector3(_bgSprite.transform.localScale.x * 0.5f - _CancelButtonOffset.x, _bgSprite.transform.localScale.y * 0.5f - _CancelButtonOffset.y, CancelButton.localPosition.z);

            // Trace: background height 200, _ButtonPanelOffset.y 40 and a parameter offset of 0
            // give y = -100 + 40 = -60.
            _buttonPanel.transform.localPosition = new Vector3(_buttonPanel.transform.localPosition.x, _bgSprite.transform.localScale.y * -0.5f + _ButtonPanelOffset.y + popup_param.ButtonPanelOffset_Param, _buttonPanel.transform.localPosition.z);


            // Offsets add to the current position, so calling SetUI twice would shift the labels
            // twice.
            Vector3 contentsPosition = _contentsLabel.transform.localPosition;
            contentsPosition.y += _contentsOffset.y;
            contentsPosition.y += popup_param.ContentsOffset_param;
            _contentsLabel.transform.localPosition = contentsPosition;

            Vector3 titlePosition = _titleLabel.transform.localPosition;
            titlePosition.y += _titleOffset.y;
            titlePosition.y += popup_param.TitleOffset_param;
            _titleLabel.transform.localPosition = titlePosition;


            // Applied whether or not the icon is shown.
            Vector3 labelLPosition = _oneButtonLabel.transform.localPosition;
            labelLPosition.x += popup_param.ButtonLabelOffset;
            _oneButtonLabel.transform.localPosition = labelLPosition;

            // Null or empty keeps the label's prefab text.
            if (string.IsNullOrEmpty(popup_param._ButtonLabelText) == false)
            {
                _oneButtonLabel.text = popup_param._ButtonLabelText;
            }

            if (popup_param.enableIcon != 0)
            {
                _IconSprite.enabled = true;
            }
            else
            {
                _IconSprite.enabled = false;
            }

        }
        // Logged even when popup_param is null and nothing was laid out.
        Debug.Log("Popup_Ok SetUI done.");
    }

    void SetText()
    {
        _titleLabel.text = popup_param._title;

        Transform titleTransform = transform.Find("Title");

        if (_titleLabel.text == string.Empty)
        {
            titleTransform.gameObject.SetActive(false);
        }
        else
        {
            titleTransform.gameObject.SetActive(true);
        }

        _contentsLabel.text = popup_param._contents;

        Debug.Log("Popup_Ok SetText done.");
    }

    #region 콜백

    void OnBtn1()
    {
        // Close comes before the callbacks, so any popup they queue comes after this one has
        // advanced the queue.
        Close();

        if (popup_param != null && popup_param.Value1_del != null)
        {
            popup_param.Value1_del();
        }

        if (popup_param != null && popup_param.ValueDeck_del != null)
        {
            popup_param.ValueDeck_del(popup_param.ValueDeck_param);
        }
    }

    /// <summary>
    /// Here the callback runs before Close, and ValueDeck_del is not called.
    /// </summary>
    private void CancelBtn()
    {
        if (popup_param != null && popup_param.Value1_del != null)
        {
            popup_param.Value1_del();
        }
        Close();
    }

    #endregion
}
