/*
 * Queues in-game popups and shows them one at a time, instantiating the prefab for each entry's
 * type under a shared parent. Callers Add entries, which only enqueues them, and then call
 * ShowPopupNext. That waits for the end of the frame before dequeuing one entry and passing it to
 * ShowPopup. Each spawned popup's Close calls ShowPopupNext and then PopUpDestroyCount, so closing
 * one popup advances the queue. m_ShowPopUpCount counts open popups and sets how far along
 * negative z each new one is placed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyUIPopupInfo
{
  public INGAMEPOPUPTYPE popupType;
  public object _param;

  public MyUIPopupInfo(INGAMEPOPUPTYPE _popupType, object __param)
  {
    this.popupType = _popupType;
    this._param = __param;
  }
}

public class MyUIInGamePopupManager : APopup
{
  /// <summary>
  /// FIFO of pending popups. Entries leave only through GetNextPopup, one per ShowPopupNext call.
  /// </summary>
  public Queue<MyUIPopupInfo> popups = new Queue<MyUIPopupInfo>();
  /// <summary>
  /// Awake sets this to the last instance that woke; Instance returns null before any Awake has
  /// run.
  /// </summary>
  private static MyUIInGamePopupManager instance;
  /// <summary>
  /// Set true whenever GetNextPopup dequeues an entry and false when it finds the queue empty; Add
  /// and ShowPopup never change it.
  /// </summary>
  public bool isPopShow;
  [SerializeField]
  private Transform parent;
  [SerializeField]
  private GameObject prefab_MyUIPopup_HERO;
  [SerializeField]
  private GameObject prefab_MyUIPopup_HIGHRECORD;
  [SerializeField]
  private GameObject prefab_MyUIPopup_RATEME;
  [SerializeField]
  private GameObject prefab_MyUIPopup_RANKUP;
  [SerializeField]
  private GameObject prefab_MyUIPopup_DAILYMISSION;
  [SerializeField]
  private GameObject prefab_MyUIPopup_OK;
  [SerializeField]
  private GameObject prefab_MyUIPopup_EVENT_REVIEW;
  [SerializeField]
  private GameObject prefab_MyUIPopup_EVENT_REVIEW_NODATE;
  [SerializeField]
  private GameObject prefab_MyUIPopup_EVENT_REVIEW_RESULT;
  [SerializeField]
  private GameObject prefab_MyUIPopup_EVENT_DISTANCE;
  /// <summary>
  /// Raised once per ShowPopup and lowered by PopUpDestroyCount when a popup closes. A popup shown
  /// at count n sits at z = -10n.
  /// </summary>
  private int m_ShowPopUpCount;

  public static MyUIInGamePopupManager Instance
  {
    get
    {
      return MyUIInGamePopupManager.instance;
    }
  }

  public void PopUpDestroyCount()
  {
    --this.m_ShowPopUpCount;
  }

  private void Awake()
  {
    MyUIInGamePopupManager.instance = this;
  }

  /// <summary>
  /// Does not start display; if nothing calls ShowPopupNext afterwards, the entry waits in the
  /// queue.
  /// </summary>
  public void Add(MyUIPopupInfo popupInfo)
  {
    Debug.Log("popups.Count : " + this.popups.Count);
    Debug.Log("isPopShow : " + this.isPopShow);
    this.popups.Enqueue(popupInfo);
  }

  public void ShowPopupNext(object parm)
  {
    Debug.Log("isPopShow : " + this.isPopShow);
    this.ShowPopupNext();
  }

  public void ShowPopupNext()
  {
    Debug.Log("isPopShow : " + this.isPopShow);
    this.StartCoroutine(this.GetNextPopup());
  }

  /// <summary>
  /// Waiting for the end of the frame lets a closing popup's PopUpDestroyCount run first, so the
  /// next popup gets the freed depth. Closing the only popup drops the count from 1 to 0, then the
  /// dequeued one raises it back to 1 and lands at z = -10. An empty queue clears isPopShow and
  /// shows nothing.
  /// </summary>
  private IEnumerator GetNextPopup()
  {
    Debug.Log("isPopShow : " + this.isPopShow);
    yield return new WaitForEndOfFrame();
    Debug.Log("popups.Count : " + this.popups.Count);
    if (this.popups.Count > 0)
    {
      this.isPopShow = true;
      MyUIPopupInfo popupInfo = this.popups.Dequeue();
      this.ShowPopup(popupInfo);
    }
    else
      this.isPopShow = false;
  }

  public void ShowPopup(MyUIPopupInfo popupInfo)
  {
    // Counted before the switch; RANKUP, which creates nothing, lowers the count again itself.
    this.m_ShowPopUpCount++;
    Debug.Log(popupInfo.popupType);
    // Any type without a case below reaches the default and throws.
    switch (popupInfo.popupType)
    {
      case INGAMEPOPUPTYPE.HERO:
        Debug.Log(popupInfo.popupType);
        GameObject gameObject1 = UnityEngine.Object.Instantiate(this.prefab_MyUIPopup_HERO) as GameObject;
        // Setting parent this way keeps the world position, so localPosition and localScale are
        // set right after to place the popup at the parent's origin with unit scale.
        gameObject1.transform.parent = this.parent;
        gameObject1.transform.localPosition = Vector3.zero;
        // Only z differs between popups: with two popups open (count 2), this one sits at z = -20.
        gameObject1.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + (float) this.m_ShowPopUpCount * -10f);
        gameObject1.transform.localScale = Vector3.one;
        MyUIPopup_Hero component1 = gameObject1.GetComponent<MyUIPopup_Hero>();
        gameObject1.SetActive(true);
        component1.Show(popupInfo._param);
        break;
      case INGAMEPOPUPTYPE.HIGHRECORD:
        Debug.Log(popupInfo.popupType);
        GameObject gameObject2 = UnityEngine.Object.Instantiate(this.prefab_MyUIPopup_HIGHRECORD) as GameObject;
        gameObject2.transform.parent = this.parent;
        gameObject2.transform.localPosition = Vector3.zero;
        gameObject2.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + (float) this.m_ShowPopUpCount * -10f);
        gameObject2.transform.localScale = Vector3.one;
        MyUIPopup_HighRecord component2 = gameObject2.GetComponent<MyUIPopup_HighRecord>();
        gameObject2.SetActive(true);
        component2.Show(popupInfo._param);
        break;
      case INGAMEPOPUPTYPE.RATEME:
        Debug.Log(popupInfo.popupType);
        GameObject gameObject3 = UnityEngine.Object.Instantiate(this.prefab_MyUIPopup_RATEME) as GameObject;
        gameObject3.transform.parent = this.parent;
        gameObject3.transform.localPosition = Vector3.zero;
        gameObject3.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + (float) this.m_ShowPopUpCount * -10f);
        gameObject3.transform.localScale = Vector3.one;
        MyUIPopup_RateMe component3 = gameObject3.GetComponent<MyUIPopup_RateMe>();
        gameObject3.SetActive(true);
        component3.Show(popupInfo._param);
        break;
      case INGAMEPOPUPTYPE.RANKUP:
        // RANKUP creates nothing, so it lowers the count and advances the queue itself.
        Debug.Log("RankUp Popup is not Supported in Global Version.");
        this.PopUpDestroyCount();
        this.ShowPopupNext();
        break;
      case INGAMEPOPUPTYPE.DAILYMISSION:
        Debug.Log(popupInfo.popupType);
        GameObject gameObject4 = UnityEngine.Object.Instantiate(this.prefab_MyUIPopup_DAILYMISSION) as GameObject;
        gameObject4.transform.parent = this.parent;
        gameObject4.transform.localPosition = Vector3.zero;
        gameObject4.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + (float) this.m_ShowPopUpCount * -10f);
        gameObject4.transform.localScale = Vector3.one;
        MyUIPopup_DailyMission component4 = gameObject4.GetComponent<MyUIPopup_DailyMission>();
        gameObject4.SetActive(true);
        component4.Show(popupInfo._param);
        break;
      case INGAMEPOPUPTYPE.OK:
        Debug.Log(popupInfo.popupType);
        GameObject gameObject5 = UnityEngine.Object.Instantiate(this.prefab_MyUIPopup_OK) as GameObject;
        // Calls recv_changeChildLayer with "Default" before parenting, as SpawnPopup does; the
        // HERO, HIGHRECORD, RATEME and DAILYMISSION cases do not.
        Util_GameObject.recv_changeChildLayer(gameObject5, "Default");
        gameObject5.transform.parent = this.parent;
        gameObject5.transform.localPosition = Vector3.zero;
        gameObject5.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + (float) this.m_ShowPopUpCount * -10f);
        gameObject5.transform.localScale = Vector3.one;
        Popup_Ok component5 = gameObject5.GetComponent<Popup_Ok>();
        gameObject5.SetActive(true);
        component5.Show(popupInfo._param);
        break;
      case INGAMEPOPUPTYPE.EVENT_REVIEW:
        // The event cases share SpawnPopup and differ only in the prefab and in the component
        // whose Show receives the parameter.
        this.SpawnPopup(this.prefab_MyUIPopup_EVENT_REVIEW).GetComponent<Popup_Event_Review>().Show(popupInfo._param);
        break;
      case INGAMEPOPUPTYPE.EVENT_REVIEW_NODATE:
        this.SpawnPopup(this.prefab_MyUIPopup_EVENT_REVIEW_NODATE).GetComponent<Popup_Event_Review_NoDateTime>().Show(popupInfo._param);
        break;
      case INGAMEPOPUPTYPE.EVENT_REVIEW_RESULT:
        this.SpawnPopup(this.prefab_MyUIPopup_EVENT_REVIEW_RESULT).GetComponent<Popup_Event_Review_Result>().Show(popupInfo._param);
        break;
      case INGAMEPOPUPTYPE.EVENT_DISTANCE:
        this.SpawnPopup(this.prefab_MyUIPopup_EVENT_DISTANCE).GetComponent<Popup_Event_PlayDistance>().Show(popupInfo._param);
        break;
      default:
        throw new Exception("Not define Type : POPUPMANGER");
    }
  }

  /// <summary>
  /// Spawns an event popup as the OK case does (on the Default layer, at the open count's depth)
  /// and activates it, ready for its Show.
  /// </summary>
  private GameObject SpawnPopup(GameObject prefab)
  {
    GameObject popupObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
    Util_GameObject.recv_changeChildLayer(popupObject, "Default");
    popupObject.transform.parent = this.parent;
    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + (float) this.m_ShowPopUpCount * -10f);
    popupObject.transform.localScale = Vector3.one;
    popupObject.SetActive(true);
    return popupObject;
  }
}
