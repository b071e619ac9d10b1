/*
 * Toggles the sprites of one day cell in a check-in event popup. Init resets the cell to the plain
 * unchecked look, and SetComplete marks it checked. Init is expected to run before SetComplete,
 * because SetComplete only turns sprites on apart from hiding the default background.
 */
using UnityEngine;

public class Popup_Event_CheckIn_DayUnit : MonoBehaviour {

    [SerializeField] private UILabel            m_DayName               = null;
    [SerializeField] private UISprite           m_CompleteImage         = null;
    [SerializeField] private UISprite           m_ItemImage             = null;

    [SerializeField] private UISprite           m_BgImage_Default       = null;
    [SerializeField] private UISprite           m_BgImage_Check         = null;
    [SerializeField] private UISprite           m_BgImage_Today         = null;

    public void Init()
    {
        m_BgImage_Check.gameObject.SetActive(false);
        m_BgImage_Today.gameObject.SetActive(false);
        m_BgImage_Default.gameObject.SetActive(true);
        m_CompleteImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Today picks the highlighted background over the normal check background; whichever one is
    /// not chosen keeps the state Init left it in.
    /// </summary>
    public void SetComplete(bool today)
    {
        m_CompleteImage.gameObject.SetActive(true);
        m_BgImage_Default.gameObject.SetActive(false);
        if(today == true)
            m_BgImage_Today.gameObject.SetActive(true);
        else
            m_BgImage_Check.gameObject.SetActive(true);

        m_CompleteImage.gameObject.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
    
	}
}
