/*
 * Popup root that shows or hides two panel objects as a pair. Awake registers the static instance
 * and hides both panels, and the public show and close methods toggle them together. OnDestroy
 * clears the static reference, so Instance returns null once the object is gone.
 */
using UnityEngine;

public class GatchaPictorialPopup : MyUIRoot {

    /// <summary>
    /// Holds only the most recently awakened instance; it is set in Awake and cleared in OnDestroy.
    /// </summary>
    static GatchaPictorialPopup _instance;
    public static GatchaPictorialPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    #region Member Variables
    [SerializeField]
    private GameObject m_GatchaPictorial;
    [SerializeField]
    private GameObject m_GatchaPictorial2;

    [SerializeField]
    private UIMyDraggablePanelForHelp m_UIdraggablePanel;

    #endregion

    #region Monobehaviour functions
    void Awake()
    {
        _instance = this;
        m_GatchaPictorial.SetActive(false);
        m_GatchaPictorial2.SetActive(false);
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        _instance = null;
    }
    #endregion

    #region public Functions
    public void ShowGatchaPictorialPopup()
    {
        m_GatchaPictorial.SetActive(true);
        m_GatchaPictorial2.SetActive(true);
    }

    public void CloseGatchaPictorialPopup()
    {
        m_GatchaPictorial.SetActive(false);
        m_GatchaPictorial2.SetActive(false);
    }
    #endregion

    #region Private Functions
    private void OnBtnDisablePopUp(GameObject btnObj)
    {
        LogManager.Log(LogLevel.temp, "OnBtnStartGame", null);
    }
    #endregion
}
