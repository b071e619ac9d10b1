/*
 * Animates a play-distance event popup. Show casts the parameter, sets the static isVisible flag,
 * picks the layer by whether a Play instance exists and starts the SetUI coroutine. SetUI clamps
 * the distance, places the three event markers, writes the event dates, then grows the progress
 * bar over 100 steps before lighting the markers whose thresholds were reached. Close runs the
 * caller's close delegate, advances whichever popup managers exist and destroys the object;
 * OnDestroy also clears isVisible, so the flag drops even without Close.
 */
using UnityEngine;
using System.Collections;
using TalesMap.Core;

public class Popup_Event_PlayDistance_param {
    public Popup_Event_PlayDistance_param()
    {
        Value1_param_distance   = 0.0f;
        Close_Dlg_Delegate      = null;
    }

    public float Value1_param_distance;
    public Delegate_Event_PlayDistance Close_Dlg_Delegate;

}

public class Popup_Event_PlayDistance : MyUIRoot {

    public Popup_Event_PlayDistance_param 		popup_param	= null;

    [SerializeField] private GameObject       	m_Progress_Point =	null;
    [SerializeField] private Transform[]        m_Progress_Point_Pos; 

    [SerializeField] private UISprite           m_Progress_Sprite = null;
    [SerializeField] private GameObject[]       m_CompleteList					= null;

    [SerializeField] private TweenScale[]       m_CompleteScaleTweenList        = null;
    [SerializeField] private GameObject[]       m_EventPointList                = null;
    [SerializeField] private UILabel            m_CurrentMeter_Label            = null;
    [SerializeField] private UILabel            m_Date_Term                     = null;
    [SerializeField] private UILabel            m_Date_Announcement             = null;


    /// <summary>
    /// Static, so other code can ask whether any instance is open; it is set only after a
    /// successful cast.
    /// </summary>
    public static bool isVisible = false;

	void Awake() {
	}

    void OnDestroy()
    {
        isVisible = false;
    }

	public void Show(object param) {

		popup_param	= param as Popup_Event_PlayDistance_param;

		if (popup_param == null){
			LogManager.LogError("Popup_Event_PlayDistance_param Casting Error");
			return;
		}
        isVisible = true;

        ChangeLayer(Play.Instance != null);
        StartCoroutine(SetUI());
	}

    private void ChangeLayer(bool inGame)
    {
        int layer = LayerMask.NameToLayer(inGame ? "Default" : "PopUp");
        Util_GameObject.recv_changeChildLayer(gameObject, layer);
    }


	void CancelBtn() {
		Close();
	} 

	public void Close() {
        isVisible = false;

        if (popup_param != null)
        {
            if (popup_param.Close_Dlg_Delegate != null)
            {
                // The delegate runs before the queues advance, so the caller's handling happens
                // before the next popup is shown.
                popup_param.Close_Dlg_Delegate();
            }

        }

        if (null != MyUIInGamePopupManager.Instance)
        {
            MyUIInGamePopupManager.Instance.ShowPopupNext();
            MyUIInGamePopupManager.Instance.PopUpDestroyCount();
        }

        if (null != PopupManager.Instance)
        {
            PopupManager.Instance.ShowPopupNext();
            PopupManager.Instance.PopUpDestroyCount();
        }

		GameObject.Destroy(gameObject);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Close();
		}
	}

	IEnumerator SetUI() {

        // Show only starts this coroutine after the cast succeeded, so popup_param is set here;
        // the distance is clamped to 0 to 100000, the bar's full scale.
        float totalDistance = popup_param.Value1_param_distance;
        totalDistance = Mathf.Clamp(totalDistance, 0,100000);

        disable_complete();

        update_eventPoint();
        update_date();

		if (popup_param != null){
            // Uses 100 equal steps at least 0.01 s apart, so the fill takes about a second or more
            // depending on frame rate; for example, 50000 gives steps of 500 and ends at 50000.
            float addDist = totalDistance / 100;
            float curDist = 0f;

            for (int i=0; i<100; ++i)
            {
                curDist += addDist;
                update_distance(curDist);
                yield return new WaitForSeconds(0.01f);
            }

            update_complete(totalDistance);
        }
        // Markers are lit only after the animation, from the clamped total.
        update_complete(totalDistance);
	}

    void update_eventPoint()
    {
        // Markers sit at 10%, 40% and 100% of the way between the two anchor points, which on the
        // 100000 m bar scale are 10000, 40000 and 100000 m.
        float pos0 = Mathf.Lerp(m_Progress_Point_Pos[0].position.x, m_Progress_Point_Pos[1].position.x, 0.1f) ;
        float pos1 = Mathf.Lerp(m_Progress_Point_Pos[0].position.x, m_Progress_Point_Pos[1].position.x, 0.4f) ;
        float pos2 = Mathf.Lerp(m_Progress_Point_Pos[0].position.x, m_Progress_Point_Pos[1].position.x, 1) ;
        m_EventPointList[0].transform.position = new Vector3(pos0, m_EventPointList[0].transform.position.y, m_EventPointList[0].transform.position.z);
        m_EventPointList[1].transform.position = new Vector3(pos1, m_EventPointList[1].transform.position.y, m_EventPointList[1].transform.position.z);
        m_EventPointList[2].transform.position = new Vector3(pos2, m_EventPointList[2].transform.position.y, m_EventPointList[2].transform.position.z);
    }

    void disable_complete()
    {
        m_CompleteList[0].SetActive(false);
        m_CompleteList[1].SetActive(false);
        m_CompleteList[2].SetActive(false);
        
    }

    void update_complete(float curDistance)
    {
        // Each marker shows once the distance reaches its entry in
        // GameEventInfo.PlayEventDistance; three entries are needed there and in both lists.
        bool complete0 = (curDistance >= GameEventInfo.PlayEventDistance[0]);
        bool complete1 = (curDistance >= GameEventInfo.PlayEventDistance[1]);
        bool complete2 = (curDistance >= GameEventInfo.PlayEventDistance[2]);

        m_CompleteList[0].SetActive(complete0);
        m_CompleteList[1].SetActive(complete1);
        m_CompleteList[2].SetActive(complete2);

        // Reset comes before enabling, so a reached marker's scale tween plays again from its
        // start.
        m_CompleteScaleTweenList[0].Reset();
        m_CompleteScaleTweenList[1].Reset();
        m_CompleteScaleTweenList[2].Reset();

        m_CompleteScaleTweenList[0].enabled = complete0;
        m_CompleteScaleTweenList[1].enabled = complete1;
        m_CompleteScaleTweenList[2].enabled = complete2;
    }

    void update_date()
    {
        // The start and end of the event term are shown as year-month-day joined by a tilde, and
        // the result date uses the same format.
        string format = "yyyy-MM-dd";
        string from = MyApplication.Instance.UserInfoManager.GetGameEventInfo().playeventterm_from.ToString(format);
        string to = MyApplication.Instance.UserInfoManager.GetGameEventInfo().playeventterm_to.ToString(format);
        m_Date_Term.text = from + "~" + to;

        string announcement = MyApplication.Instance.UserInfoManager.GetGameEventInfo().playeventresultdate.ToString(format);
        m_Date_Announcement.text = announcement;

        
    }

    void update_distance(float curDistance)
    {
        // 전체 진행률
        float maxMeter = 100000;
        float distRate =  curDistance / maxMeter;

        Vector3 scalevec = m_Progress_Sprite.transform.localScale;
        // The bar's x scale runs from 80 at 0 m to 700 at 100000 m; for example, 50000 m gives a
        // rate of 0.5 and 80 + 310 = 390.
        scalevec.x = 80 + (int)(620f * distRate);
        m_Progress_Sprite.transform.localScale = scalevec;
         
        // The point moves by the same rate between the two anchors, so at 100000 m it ends on the
        // last marker.
        Vector3 pos = Vector3.Lerp( m_Progress_Point_Pos[0].position , m_Progress_Point_Pos[1].position ,
                                    distRate );
        m_Progress_Point.transform.position = pos;
        
        // 지금 해달 거리
        m_CurrentMeter_Label.text = ((int)curDistance).ToString() + " M";

    }
}
