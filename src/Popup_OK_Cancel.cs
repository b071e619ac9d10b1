/*
 * Two-button confirmation popup. Show stores a Popup_OK_Cancel_param, then SetText fills the title
 * and contents and hides the Title child when the title is empty. SetUI then sizes the background
 * to the contents label, clamps it to a preset minimum, puts the cancel button at the top-right
 * corner, shifts the labels, chooses button texts and toggles the icon. OnBtn1 and OnBtn2 close
 * first and then run Value1_del or Value2_del. Holding Escape cancels through OnBtn2 once the
 * popup has been up for more than half a second.
 */
using UnityEngine;

public class Popup_OK_Cancel_param
{
    public string _title;
    public string _contents;

    public object Value1_param;

    public string _ButtonLabelText;
    public string _ButtonLabelCancelText;

    /// <summary>
    /// Index into the popup's _minSizes array, so it must be within that array's bounds.
    /// </summary>
    public int UpdateTransform_param;
    public float ContentsOffset_param;
    public float TitleOffset_param;

    /// <summary>
    /// Only ids above 0 are looked up. The localized default is used only at exactly -1 with empty
    /// text, so 0 keeps the prefab's label.
    /// </summary>
    public int OkButtonLabel_StringMapID = -1;
    public int CancelButtonLabel_StringMapID = -1;

    /// <summary>
    /// Any nonzero value shows the icon and moves the OK label; 0 hides the icon.
    /// </summary>
    public int enableIcon;

    public Delegate_PopUp_OK_Cancel Value1_del;
    public Delegate_PopUp_OK_Cancel Value2_del;

    public float ButtonLabelOffset;

    public Popup_OK_Cancel_param()
    {
        this._title = string.Empty;
        this._contents = string.Empty;

        this.Value1_param = null;

        this._ButtonLabelText = string.Empty;
        this._ButtonLabelCancelText = string.Empty;

        this.UpdateTransform_param = 0;
        this.ContentsOffset_param = 0.0f;
        this.TitleOffset_param = 0.0f;

        this.OkButtonLabel_StringMapID = -1;
        this.CancelButtonLabel_StringMapID = -1;

        this.enableIcon = 0;

        this.Value1_del = null;
        this.Value2_del = null;

        this.ButtonLabelOffset = 0.0f;
    }
}

public class Popup_OK_Cancel : MyUIRoot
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

    [SerializeField]
    Vector2[] _minSizes;

    [SerializeField]
    UISprite _bgSprite;
    [SerializeField]
    UILabel _contentsLabel;
    [SerializeField]
    UILabel _titleLabel;
    [SerializeField]
    UILabel _btn_Label_Ok;
    [SerializeField]
    UILabel _btn_Label_Cancel;
    [SerializeField]
    UISprite _IconSprite;


    [SerializeField]
    UILabel _oneButtonLabel;

    public Popup_OK_Cancel_param popup_param;
    /// <summary>
    /// Seconds since Show reset it; gates the Escape cancel.
    /// </summary>
    float _timeAlive;


    void Awake()
    {
    }


    public void Show(object param)
    {
        // SetText reads popup_param without a null check, so Show needs a Popup_OK_Cancel_param.
        popup_param = param as Popup_OK_Cancel_param;

        SetText();
        SetUI();

        _timeAlive = 0.0f;
    }

    public void Close()
    {
        if (null != PopupManager.Instance)
        {
            PopupManager.Instance.ShowPopupNext();
            PopupManager.Instance.PopUpDestroyCount();
        }

        if (null != NetworkPopUpManager.Instance)
        {
            NetworkPopUpManager.Instance.OnClosePopup(this.gameObject);
        }

        Destroy(this.gameObject);
    }

    void Update()
    {
        _timeAlive += Time.deltaTime;

        // GetKey stays true every frame the key is held. The 0.5 s check keeps an Escape still
        // held when this popup appears from cancelling it at once.
        if (Input.GetKey(KeyCode.Escape) == true)
        {
            if (_timeAlive > 0.5f)
            {
                CancelBtn();
            }
        }
    }


    private void SetUI()
    {
        if (popup_param != null)
        {
            // Label sources are applied in order: string-map text, then explicit text, then
            // localized defaults. Example: text "Buy" plus id 12 shows "Buy", since the explicit
            // text is assigned later.
            if (0 < popup_param.OkButtonLabel_StringMapID)
                _btn_Label_Ok.text = DataManager.GetStringMapData(popup_param.OkButtonLabel_StringMapID).Data;
            if (0 < popup_param.CancelButtonLabel_StringMapID)
                _btn_Label_Cancel.text = DataManager.GetStringMapData(popup_param.CancelButtonLabel_StringMapID).Data;

            int index = popup_param.UpdateTransform_param;

            Vector2 minSize = _minSizes[index];

            Vector3 bgScale = _bgSprite.transform.localScale;
            // Trace: label scale 1, relativeSize.x 300 and margin x 40 give 300 + 60 = 360. With a
            // minimum width of 400 the clamp below raises it to 400.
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

            // Half the background size minus the offset gives the top-right corner. A 400×200
            // background with offset (30,30) puts the button at (170,70).
            CancelButton.localPosition = new Vector3(_bgSprite.transform.localScale.x * 0.5f - _CancelButtonOffset.x, _bgSprite.transform.localScale.y * 0.5f - _CancelButtonOffset.y, CancelButton.localPosition.z);

            Vector3 contentsPosition = _contentsLabel.transform.localPosition;
            // Offsets are added to the current position, so each SetUI call moves the labels
            // further; Show calls it once.
            contentsPosition.y += _contentsOffset.y;
            //3. 컨턴츠의 위치연출 적용
            contentsPosition.y += popup_param.ContentsOffset_param;
            _contentsLabel.transform.localPosition = contentsPosition;

            Vector3 titlePosition = _titleLabel.transform.localPosition;
            titlePosition.y += _titleOffset.y;
            //3-1. 타이틀 라인 사이즈에 대한 연출 적용
            titlePosition.y += popup_param.TitleOffset_param;
            _titleLabel.transform.localPosition = titlePosition;

            if (string.IsNullOrEmpty(popup_param._ButtonLabelText) == false)
            {
                _btn_Label_Ok.text = popup_param._ButtonLabelText;
            }

            if (string.IsNullOrEmpty(popup_param._ButtonLabelCancelText) == false)
            {
                _btn_Label_Cancel.text = popup_param._ButtonLabelCancelText;
            }

            // Compared to string.Empty, so null text at -1 gets no localized fallback and keeps
            // the prefab text.
            if (popup_param._ButtonLabelText == string.Empty && popup_param.OkButtonLabel_StringMapID == -1)
            {
                _btn_Label_Ok.text = Localization.Localize("BUTTON_OK");
            }

            if (popup_param._ButtonLabelCancelText == string.Empty && popup_param.CancelButtonLabel_StringMapID == -1)
            {
                _btn_Label_Cancel.text = Localization.Localize("BUTTON_CANCEL");
            }

            //5. 아이콘에 대한 연출 적용
            if (popup_param.enableIcon != 0)
            {
                _IconSprite.enabled = true;

                // The OK label is moved to _oneButtonLabel's position plus ButtonLabelOffset, not
                // shifted from its own position.
                Vector3 labelLPosition = _oneButtonLabel.transform.localPosition;
                labelLPosition.x += popup_param.ButtonLabelOffset;
                _btn_Label_Ok.transform.localPosition = labelLPosition;
            }
            else
            {
                _IconSprite.enabled = false;
            }
        }
    }

    void SetText()
    {
        //1. 타이틀 세팅
        _titleLabel.text = popup_param._title;

        // A child named "Title" must exist, or the SetActive calls below throw.
        Transform titleTransform = this.transform.Find("Title");

        if (_titleLabel.text == string.Empty)
        {
            titleTransform.gameObject.SetActive(false);
        }
        else
        {
            titleTransform.gameObject.SetActive(true);
        }

        //2. 내용 세팅.
        _contentsLabel.text = popup_param._contents;
    }

    #region 콜백

    void OnBtn1()
    {
        // Close comes first, so the callback can queue or show new popups after this one has
        // advanced the queue. Unity defers Destroy to the end of the frame, so popup_param is
        // still readable here.
        Close();

        if (popup_param != null && popup_param.Value1_del != null)
        {
            popup_param.Value1_del();
        }
    }

    void OnBtn2()
    {
        Close();

        if (popup_param != null && popup_param.Value2_del != null)
        {
            popup_param.Value2_del();
        }
    }

    /// <summary>
    /// 캔슬에 대한 처리는 GC가 표시되는 처리를 제외하고 OnBtn2()을 수행하도록 한다.
    /// </summary>
    void CancelBtn()
    {
        // Cancelling runs the second button's callback, Value2_del.
        OnBtn2();
    }
    #endregion
}
