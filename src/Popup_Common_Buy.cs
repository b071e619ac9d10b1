/*
 * Popup that shows a title and body text and sizes its background to fit the body. Show casts its
 * argument, writes both labels, then lays out the UI. The chosen layout index picks a minimum
 * background size and the one button panel to show. Each numbered button closes the popup first
 * and then calls its matching callback with its matching value. Close hands control back to
 * PopupManager, which shows the next popup and updates its count, and only then destroys this
 * object.
 */
using UnityEngine;
public class Popup_Common_Buy : APopup
{
    [SerializeField]
    private Vector2 _contentsMargin; // 컨텐츠와 배경의 상하좌우 간격

    [SerializeField]
    private Transform CancelButton;
    [SerializeField]
    private Vector2 _CancelButtonOffset;


    [SerializeField]
    private Vector2 _contentsOffset; // 컨텐츠의 X, Y 간격 오프셋

    [SerializeField]
    private Vector2 _titleOffset; // 제목의 X, Y 간격 오프셋

    [SerializeField]
    private Vector2[] _minSizes; // 배경의 최소사이즈. 클수록 키움

    [SerializeField]
    private UIPanel[] _buttonsPanels; // 버튼배열

    [SerializeField]
    private UILabel _oneButtonLabel; //1버튼 라벨

    [SerializeField]
    private UILabel[] _twoButtonLabels; //2버튼 라벨

    [SerializeField]
    private UILabel[] _threeButtonLabels; //3버튼 라벨

    [SerializeField]
    private UISprite _bgSprite; // 배경 스프라이트

    [SerializeField]
    private UILabel _contentsLabel; //컨텐츠 라벨

    [SerializeField]
    private UILabel _titleLabel; //제목 라벨

    /// <summary>
    /// Set by Show with an as-cast, so it is null when the argument is not a
    /// Popup_Common_Buy_param; SetUI and the button handlers check for null.
    /// </summary>
    public Popup_Common_Buy_param popup_param;
    void Awake()
    {
    }

    public void Show(object param)
    {
        popup_param = param as Popup_Common_Buy_param;

        // SetText runs before SetUI because the background is sized from the contents label, so
        // the label has to hold its new text first.
        SetText();
        SetUI();
    }

    /// <summary>
    /// 팝업창 닫기
    /// <para>PopupManager와 연계해서 사용해야한다.</para>
    /// </summary>
    public void Close()
    {
        // The manager is told to move on before this object is destroyed; Unity's Destroy only
        // removes the object at the end of the frame, so the rest of the caller's code still runs.
        PopupManager.Instance.ShowPopupNext();
        PopupManager.Instance.PopUpDestroyCount();
        Destroy(gameObject);
    }
    void Update()
    {
        // GetKeyDown is true only on the frame the key is pressed, so each press closes one popup.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }

    /// <summary>
    /// 팝업창 UI를 컨텐츠 내용에 따라서 변경해준다.
    /// </summary>
    void SetUI()
    {
        if (popup_param != null)
        {
            // This one index selects both the entry in _minSizes and the active button panel, so
            // it must be a valid index into _minSizes.
            int nParam = popup_param.UpdateTransform_param;


            //배경 스프라이트의 최소사이즈 정하기
            Vector2 bgMinSize = this._minSizes[nParam];


            //배경 스프라이트의 사이즈 정하기
            Vector3 bgScale = this._bgSprite.transform.localScale;
            // Width is label scale times relative size plus one and a half margins, while height
            // below adds one margin; e.g. scale 20 × size 10 + 40 × 1.5 = 260.
            bgScale.x = this._contentsLabel.transform.localScale.x * this._contentsLabel.relativeSize.x + _contentsMargin.x * 1.5f;
            bgScale.y = this._contentsLabel.transform.localScale.y * this._contentsLabel.relativeSize.y + _contentsMargin.y;

            // Each axis is raised to its minimum on its own, so a short, wide text can keep its
            // computed width but still take the minimum height.
            if (bgScale.x < bgMinSize.x)
            {
                bgScale.x = bgMinSize.x;
            }
            if (bgScale.y < bgMinSize.y)
            {
                bgScale.y = bgMinSize.y;
            }
            // The cancel button is placed from this new scale at half the background size minus
            // _CancelButtonOffset; e.g. a width of 260 gives x = 130 - offset.x.
            this._bgSprite.transform.localScale = bgScale;

            // 취소버튼 위치변경
            CancelButton.localPosition = new Vector3(this._bgSprite.transform.localScale.x * .5f - this._CancelButtonOffset.x,
                                                            this._bgSprite.transform.localScale.y * .5f - this._CancelButtonOffset.y,
                                                            CancelButton.localPosition.z);
            //컨텐츠 라벨의 위치 잡아주기
            Vector3 tempContenstPosition = this._contentsLabel.transform.localPosition;
            // Both offsets are added to the label's current position instead of a fixed base, so
            // each further SetUI call shifts the label again.
            tempContenstPosition.y += this._contentsOffset.y;
            tempContenstPosition.y += popup_param.ContentsOffset_param;
            this._contentsLabel.transform.localPosition = tempContenstPosition;

            // 타이틀 라벨 위치잡아주기
            Vector3 tempTitlePosition = this._titleLabel.transform.localPosition;
            tempTitlePosition.y += this._titleOffset.y;
            tempTitlePosition.y += popup_param.TitleOffset_param;
            this._titleLabel.transform.localPosition = tempTitlePosition;

            //버튼갯수 정하기
            for (int i = 0; i < _buttonsPanels.Length; i++)
            {
                // Only the panel at nParam is switched on and every other non-null panel is
                // switched off, which sets how many buttons the popup shows.
                if (i == nParam)
                {
                    this._buttonsPanels[i].gameObject.SetActive(true);
                }
                else
                {
                    if(null != this._buttonsPanels[i])
                    {
                    this._buttonsPanels[i].gameObject.SetActive(false);
                    }                    
                }
            }
        }
    }

    /// <summary>
    /// 팝업창 텍스트
    /// </summary>
    void SetText()
    {
        //팝업창 라벨 초기화
        this._titleLabel.text = popup_param._title;
        this._contentsLabel.text = popup_param._contents;
    }

    /// <summary>
    /// The popup is closed before the callback runs, so any popup the callback opens comes after
    /// PopupManager has already moved on.
    /// </summary>
    protected override void OverridedOnBtn1()
    {
        Close();

        if(popup_param != null)
        {
            if (popup_param.Value1_del != null)
            {
                popup_param.Value1_del(popup_param.Value1_param);
            }
            else
            {
                // Logs an empty line when no first-button callback was supplied.
                Debug.Log(string.Empty);
            }  
        }
    }
    protected override void OverridedOnBtn2()
    {
        Close();

        if (popup_param != null)
        {
            if (popup_param.Value2_del != null)
            {
                popup_param.Value2_del(popup_param.Value2_param);
            }
        }
    }
    protected override void OverridedOnBtn3()
    {
        Close();

        if (popup_param != null)
        {
            if (popup_param.Value3_del != null)
            {
                popup_param.Value3_del(popup_param.Value3_param);
            }
        }
    }
    /// <summary>
    /// Cancel only closes the popup and calls no callback.
    /// </summary>
    protected override void OverridedCancelBtn()
    {
        Close();
    }
}
