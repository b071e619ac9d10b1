/*
 * Shows and hides a paged help popup and steps through its pages, which sit 800 units apart along
 * x in a draggable panel. Each move first works out the current page from the panel's x offset,
 * then hides the old "page" child of _PagePanel, shows the new one, shifts the panel and refreshes
 * the GMPageControll indicator. Pressing Escape closes the popup, and the static Instance gives
 * other code access while the object exists.
 */
using UnityEngine;
using P31RestKit;

// 도움말 관련 
public class HelpPopup : MyUIRoot
{
	static HelpPopup	_instance;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before Awake runs and after the object
	/// is destroyed.
	/// </summary>
	public static HelpPopup Instance    { get { return _instance; } }

	
	#region Inspector Settings

	[SerializeField] GameObject _PopHelp;
	[SerializeField] GameObject _PagePanel;

	/// <summary>
	/// Valid page indices run from 0 to pageCount - 1; index i is shown by the child named "page" +
	/// (i + 1), which must exist under _PagePanel.
	/// </summary>
	[SerializeField] int    pageCount;
    private int m_CurrentCardListPageIdx;	// 도움말전체페이지 중에서 현재 페이지
    [SerializeField] private UIMyDraggablePanelForHelp m_UIdraggablePanel;

	#endregion

    // Use this for initialization
	void Awake()
	{
        _instance = this;

        // The index is still 0 here, its default, so the indicator starts on the first page.
        gameObject.GetComponent<GMPageControll>().SetPageControll(pageCount, m_CurrentCardListPageIdx);

        m_UIdraggablePanel.GetComponent<MySpringPanel>().onMyFinished = EndDrag;
		_PopHelp.SetActive(false);
	}

	void Start()
	{		
	}

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the frame Escape is pressed, so CloseHelp runs once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseHelp();
        }
    }

	void OnDestroy()
	{
        _instance = null;
	}



    void EndDrag()
    {
    }

	public void ShowHelp()
	{
		_PopHelp.SetActive(true);
	}

	public void CloseHelp()
	{
		_PopHelp.SetActive(false);
	}

	// 팝업 끄기 버튼
	void OnBtnDisablePopUp( GameObject btnObj )
	{
		LogManager.Log( LogLevel.temp, "OnBtnStartGame" );
	}

    // 왼쪽
    void NavigateLeft()
    {
        float fPos = Mathf.Abs(m_UIdraggablePanel.transform.localPosition.x);      // 음수로 표시돼므로 이를 막기 위해
        // The integer cast truncates: x = -1600 gives 1600 / 800 = 2, so index 2 (child "page3"),
        // and a panel left halfway at 1200 counts as index 1.
        m_CurrentCardListPageIdx = (int)(fPos / 800);                             // 페이지란 800만큼 이동한것에 의해 표시

        if (m_CurrentCardListPageIdx > 0)
        {
            _PagePanel.transform.FindChild("page" + (m_CurrentCardListPageIdx + 1)).gameObject.SetActive(false);

            m_CurrentCardListPageIdx--;
            _PagePanel.transform.FindChild("page" + (m_CurrentCardListPageIdx + 1)).gameObject.SetActive(true);

            // A positive offset moves one page back, for example from x = -1600 to -800, which the
            // next call reads as index 1.
            m_UIdraggablePanel.MoveRelative(new Vector3(800, 0f, 0f));
            gameObject.GetComponent<GMPageControll>().SetPageControll(pageCount, m_CurrentCardListPageIdx);
        }
    }

    // 오른쪽
    void NavigateRight()
    {
        float fPos = Mathf.Abs(m_UIdraggablePanel.transform.localPosition.x);
        m_CurrentCardListPageIdx = (int)(fPos / 800);

        // The last page, pageCount - 1, blocks any further move to the right.
        if (m_CurrentCardListPageIdx < pageCount - 1)
        {
            _PagePanel.transform.FindChild("page" + (m_CurrentCardListPageIdx + 1).ToString()).gameObject.SetActive(false);

            m_CurrentCardListPageIdx++;
            _PagePanel.transform.FindChild("page" + (m_CurrentCardListPageIdx + 1).ToString()).gameObject.SetActive(true);

            m_UIdraggablePanel.MoveRelative(new Vector3(-800, 0f, 0f));
            gameObject.GetComponent<GMPageControll>().SetPageControll(pageCount, m_CurrentCardListPageIdx);
        }
    }
	public void NavigateTo(int pageNum)
	{
        // 정상적인 값이 아니라면 처리하지 않음
        if (pageNum >= 0 && pageNum < pageCount)
        {
            float fPos = Mathf.Abs(m_UIdraggablePanel.transform.localPosition.x);      // 음수로 표시돈므로 이를 막기 위해 절대값 계산
            m_CurrentCardListPageIdx = (int)(fPos / 800);                             // 페이지란 800만큼 이동한것에 의해 표시함

            // If the panel sits past the last page, nothing changes.
            if (m_CurrentCardListPageIdx < pageCount)
            {
                float fDestPos = (float)pageNum - (float)m_CurrentCardListPageIdx;
                _PagePanel.transform.FindChild("page" + (m_CurrentCardListPageIdx + 1)).gameObject.SetActive(false);

                m_CurrentCardListPageIdx = pageNum;
                _PagePanel.transform.FindChild("page" + (m_CurrentCardListPageIdx + 1)).gameObject.SetActive(true);

                m_UIdraggablePanel.MoveRelative(new Vector3(-800f * fDestPos, 0f, 0f));
                gameObject.GetComponent<GMPageControll>().SetPageControll(pageCount, m_CurrentCardListPageIdx);
            }
        }
        else
        {
            Debug.Log("Attempted to navigate to help page out-of-range!(0-" + (pageCount - 1).ToString() + ")");
        }
	}
}
