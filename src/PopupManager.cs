/*
 * Queues popup requests and turns each into a dialog instantiated from a prefab under one shared
 * parent transform. Callers enqueue PopupInfo entries with Add and then call ShowPopupNext, which
 * starts a coroutine that waits for the end of the frame, dequeues the oldest entry and hands it
 * to ShowPopup. ShowPopup picks the prefab by the entry's popupType, raises a shared counter that
 * sets each new dialog's z depth, records the dialog as the current popup and calls its
 * component's Show with the entry's parameter. One coroutine shows one entry, so each further
 * queued entry needs another ShowPopupNext call, and the counter only goes down through
 * PopUpDestroyCount. The class also keeps the singleton reference set in Awake, toggles a progress
 * bar and an input-blocking collider, and offers shortcuts that queue and show default buy
 * dialogs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Its own state is the request queue, the depth counter and the current popup, all per instance,
/// while the static Instance points to whichever component ran Awake last.
/// </summary>
public class PopupManager : MyUIRoot
{
    /// <summary>
    /// Logs when no component has run Awake yet but still returns null, so callers reaching it
    /// before then get null back.
    /// </summary>
    public static PopupManager Instance
    {
        get
        {
            if (instance == null)
            {
                Debug.Log("Null PopupManager instance.");
            }
            return instance;
        }
    }
	/// <summary>
	/// Set true by GetNextPopup when it dequeues and shows an entry, and false only when it finds
	/// the queue empty; a direct ShowPopup call leaves it unchanged, and nothing in this class
	/// resets it when a dialog closes.
	/// </summary>
	public bool isPopShow = false;
    private static PopupManager instance = null;

    /// <summary>
    /// First-in first-out list of pending requests; it is public, so other code can enqueue
    /// directly, but nothing appears until ShowPopupNext runs, and Remove swaps this reference for
    /// a new queue.
    /// </summary>
    public Queue<PopupInfo> popups = new Queue<PopupInfo>();
    /// <summary>
    /// Depth step for each open dialog; CurrentDialogDepth multiplies it by the open count.
    /// </summary>
    private float m_Zindex = -40.0f;
	/// <summary>
	/// Every spawned dialog is parented here, and its local position and scale are then set
	/// relative to it.
	/// </summary>
	[SerializeField] private Transform parent;

	/// <summary>
	/// Prefab references assigned in the Inspector; each switch case below instantiates its own one
	/// of these.
	/// </summary>
	[SerializeField] private GameObject prefab_Popup_Common;
	[SerializeField] private GameObject prefab_Popup_Common_Buy;
	[SerializeField] private GameObject prefab_Popup_GatchaInfo;
	[SerializeField] private GameObject prefab_Popup_BuyGold;
	[SerializeField] private GameObject prefab_Popup_BuyShieldPoint;
	[SerializeField] private GameObject prefab_Popup_BuyCash;
	[SerializeField] private GameObject prefab_Popup_OK;
	[SerializeField] private GameObject prefab_Popup_OK_Cancel;
	[SerializeField] private GameObject prefab_Popup_GiftCashToFriend;
	[SerializeField] private GameObject prefab_Popup_Option;
	[SerializeField] private GameObject prefab_Popup_ChangeHeroDeck;
	[SerializeField] private GameObject prefab_Popup_GatchaFirst;
	[SerializeField] private GameObject prefab_Popup_GatchaSelect;
	[SerializeField] private GameObject prefab_Popup_RewardWeeklyRanking;

	//이벤트
	[SerializeField] private GameObject prefab_Popup_Event_CheckIn;
	[SerializeField] private GameObject prefab_Popup_Event_CheckIn_Today;
	[SerializeField] private GameObject prefab_Popup_Event_Naming;
	[SerializeField] private GameObject prefab_Popup_Event_PlayDistance;
	[SerializeField] private GameObject prefab_Popup_Event_Review;
	[SerializeField] private GameObject prefab_Popup_Event_Review_Result;
	[SerializeField] private GameObject prefab_Popup_Event_InviteBonus;
	[SerializeField] private GameObject prefab_Popup_Event_DailyBonus;
    [SerializeField] private GameObject prefab_Popup_Event_TG;
    [SerializeField] private GameObject prefab_Popup_Event_TG_EnchantHero;
    [SerializeField] private GameObject prefab_Popup_Event_TG_HeroToken;
	[SerializeField] private GameObject prefab_Popup_Event_EventRecharge;

    //덱 편집
	[SerializeField] private GameObject prefab_Popup_Deck_HeroChange;
	[SerializeField] private float inDepth = 0;
	[SerializeField] private ProgressBar _ProgressBar = null;

    /// <summary>
    /// Reflects only the last StartProgress or EndProgress call made through this class.
    /// </summary>
    private bool isPlayProgressBar = false;
    /// <summary>
    /// Dialogs spawned minus PopUpDestroyCount calls; raised at the start of every ShowPopup and
    /// lowered nowhere else in this class.
    /// </summary>
    private int m_ShowPopUpCount = 0;
	/// <summary>
	/// Last dialog spawned, or whatever SetCurrentPopup stored; it is not cleared when that dialog
	/// goes away.
	/// </summary>
	private GameObject m_CurrentPopup;
	private float m_lastPopupTime = 0;


    /// <summary>
    /// Z offset for a dialog at the current count: count 1 gives -40, count 3 gives -120. ShowPopup
    /// raises the count before calling this, so the first dialog sits at -40 and each later one 40
    /// further along negative z.
    /// </summary>
    public float CurrentDialogDepth()
    {
        return m_Zindex * (m_ShowPopUpCount);
    }

    /// <summary>
    /// The only way the counter drops, with no floor: an extra call at 0 gives -1, and
    /// CurrentDialogDepth then returns +40.
    /// </summary>
    public void PopUpDestroyCount()
    {
        m_ShowPopUpCount--;
    }

    /// <summary>
    /// Stores this component as the singleton, replacing any earlier one.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Only queues the request; nothing is shown until ShowPopupNext runs.
    /// </summary>
    public void Add(PopupInfo popupInfo)
    {
        popups.Enqueue(popupInfo);
    }
    /// <summary>
    /// Rebuilds the queue keeping every entry of another type in its order and dropping all entries
    /// of this type, duplicates included: [OK, BUY_GOLD, OK] with OK gives [BUY_GOLD]. A dialog
    /// already on screen is not touched.
    /// </summary>
    public void Remove(POPUPTYPE type)
    {
        Queue<PopupInfo> temp = new Queue<PopupInfo>();
        foreach (PopupInfo popupInfo in popups)
        {
            if (type != popupInfo.popupType)
            {
                temp.Enqueue(popupInfo);
            }
        }
        popups = temp;

    }
    
    /// <summary>
    /// Ignores its argument and does the same as the parameterless overload, for callers that hand
    /// over one object.
    /// </summary>
    public void ShowPopupNext(object parm)
    {
        ShowPopupNext();
    }
    /// <summary>
    /// The time is stamped when the request is made, not when the dialog appears at the end of the
    /// frame. Each call starts its own coroutine and each coroutine shows at most one entry, so two
    /// calls in the same frame show two dialogs.
    /// </summary>
    public void ShowPopupNext()
    {
		m_lastPopupTime = Time.time;
        StartCoroutine(GetNextPopup());
    }
    private IEnumerator GetNextPopup()
    {
        // Waiting until the end of the frame lets entries added later in this same frame be in the
        // queue before it is checked.
        yield return new WaitForEndOfFrame();

        if (popups.Count > 0)
        {
            // Set before ShowPopup runs, so it is already true even if ShowPopup throws for this
            // entry.
            isPopShow = true;
            PopupInfo popupInfo = popups.Dequeue();
            ShowPopup(popupInfo);
        }
        else
		{
            isPopShow = false;
        }
    }
	public GameObject GetCurrentPopup()
	{
		return m_CurrentPopup;
	}

	/// <summary>
	/// Lets other code replace the tracked dialog; ShowPopup overwrites it again on every spawn.
	/// </summary>
	public void SetCurrentPopup(GameObject popup)
	{
		m_CurrentPopup = popup;
	}
    /// <summary>
    /// 로딩 시에만 사용
    /// </summary>
    public void StartProgress()
    {
        // _ProgressBar starts null and must be assigned in the Inspector before this or
        // EndProgress is called.
        isPlayProgressBar = true;
        _ProgressBar.StartProgress();
    }
    public void EndProgress()
    {
        isPlayProgressBar = false;
        _ProgressBar.StopProgress();
    }

    public bool IsPlayProgressBar
    {
        get { return isPlayProgressBar; }
    }
    /// <summary>
    /// 입력 제한 기능
    /// </summary>
    [SerializeField] BoxCollider _BlockCollider = null;
    /// <summary>
    /// Toggling the collider's enabled flag is the whole effect; _BlockCollider starts null and
    /// must be assigned in the Inspector.
    /// </summary>
    public void StartBlockCollider()
    {
        _BlockCollider.enabled = true;
    }
    public void EndBlockCollider()
    {
        _BlockCollider.enabled = false;
    }

    /// <summary>
    /// Counts dialogs spawned and not yet reported through PopUpDestroyCount, including calls where
    /// the counter went up but no dialog was spawned.
    /// </summary>
    public int PopUpCount
    {
        get { return m_ShowPopUpCount; }
    }

    public float LastPopupTime
    {
        get { return m_lastPopupTime; }
    }

	/// <summary>
	/// Can be called directly to show a dialog at once, bypassing the queue and isPopShow. The
	/// counter goes up first, so the new dialog's depth uses a count that includes itself.
	/// </summary>
	public void ShowPopup(PopupInfo popupInfo)
    {
        m_ShowPopUpCount++;
        

		// Every case repeats the same steps with its own prefab and component type; a type with no
		// case falls to default and throws after the counter was raised.
		switch (popupInfo.popupType)
        {
            case POPUPTYPE.OK_CANCEL_GOLD:
                {
                    GameObject po_commonObject = (GameObject)Instantiate(prefab_Popup_Common);
                    // Assigning transform.parent keeps world position, rotation and scale, so
                    // local position and scale are set after it to place the dialog relative to
                    // the parent.
                    po_commonObject.transform.parent = parent;
                    po_commonObject.transform.localPosition = Vector3.zero;
                    // Only this second assignment takes effect: the parent's local origin with z
                    // equal to CurrentDialogDepth.
                    po_commonObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    po_commonObject.transform.localScale = Vector3.one;
                    Popup_Common po_common = po_commonObject.GetComponent<Popup_Common>();
                    // Activating before Show lets the instance's Awake and OnEnable run first when
                    // the prefab was saved inactive.
                    po_commonObject.SetActive(true);
					// Stored before Show, so code reached from Show sees this dialog through
					// GetCurrentPopup.
					m_CurrentPopup = po_commonObject;

                    // The queued parameter object is handed over as it is; the dialog's Show
                    // decides how to read it.
                    po_common.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.BUY_USE_OK:
                {
                    GameObject popupCommon = (GameObject)Instantiate(prefab_Popup_Common_Buy);
                    popupCommon.transform.parent = parent;
                    popupCommon.transform.localPosition = Vector3.zero;
                    popupCommon.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupCommon.transform.localScale = Vector3.one;
                    Popup_Common_Buy popup_PrefabCommon = popupCommon.GetComponent<Popup_Common_Buy>();
                    popupCommon.SetActive(true);
					m_CurrentPopup = popupCommon;

                    popup_PrefabCommon.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.STORE_GATCHA:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_GatchaInfo);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_GatchaInfo popup = popupObject.GetComponent<Popup_GatchaInfo>();
                    popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.BUY_GOLD:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_BuyGold);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_BuyGold popup = popupObject.GetComponent<Popup_BuyGold>();
                    popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.BUY_SHIELDENERGY:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_BuyShieldPoint);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_BuyShieldPoint popup = popupObject.GetComponent<Popup_BuyShieldPoint>();
                    popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.BUY_CASH:
                {
                    // Logs before spawning; the remaining steps match the other cases.
                    Debug.Log("Show Popup BUY_CASH");
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_BuyCash);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_BuyCash popup = popupObject.GetComponent<Popup_BuyCash>();
                    popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.OK:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_OK);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_Ok popup = popupObject.GetComponent<Popup_Ok>();
                    popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.OK_CANCEL:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_OK_Cancel);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_OK_Cancel popup = popupObject.GetComponent<Popup_OK_Cancel>();
                    popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.BUY_CASH_GIFT_TO_FRIEND:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_GiftCashToFriend);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_GiftCashToFriend popup = popupObject.GetComponent<Popup_GiftCashToFriend>();
                    popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.OPTION:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Option);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_Option popup = popupObject.GetComponent<Popup_Option>();
                    popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
			case POPUPTYPE.CHNAGE_HERO_DECK:
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_ChangeHeroDeck);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_HeroDeck popup = popupObject.GetComponent<Popup_HeroDeck>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;

            case POPUPTYPE.BUY_GATCHAFIRST:
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_GatchaFirst);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_GatchaFirst popup = popupObject.GetComponent<Popup_GatchaFirst>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
            case POPUPTYPE.BUY_GATCHASELECT:
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_GatchaSelect);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_GatchaSelect popup = popupObject.GetComponent<Popup_GatchaSelect>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
            case POPUPTYPE.REWARD_WEEKLY_RANK:
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_RewardWeeklyRanking);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_RewardWeeklyRanking popup = popupObject.GetComponent<Popup_RewardWeeklyRanking>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;

				//이벤트
			case POPUPTYPE.EVENT_CHECKIN:
				// SpawnPopup does the parenting, placement, activation and current-popup steps in
				// one call, and Show runs on the returned object.
				SpawnPopup(prefab_Popup_Event_CheckIn).GetComponent<Popup_Event_CheckIn>().Show(popupInfo._param);
				break;
			case POPUPTYPE.EVENT_CHECKIN_TODAY:
				SpawnPopup(prefab_Popup_Event_CheckIn_Today).GetComponent<Popup_Event_CheckIn_Today>().Show(popupInfo._param);
				break;
			case POPUPTYPE.EVENT_NAMING:
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_Naming);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_Event_Naming popup = popupObject.GetComponent<Popup_Event_Naming>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
			case POPUPTYPE.EVENT_PLAYDISTANCE:
				{
					// A static flag on the dialog type stops a second copy: when it is set nothing
					// is spawned and m_CurrentPopup keeps its old value, while the counter raised
					// at the top of this method stays raised.
					if(Popup_Event_PlayDistance.isVisible == true){
						Debug.Log("Popup_Event_PlayDistance.isVisible");
						break;
					}

					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_PlayDistance);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_Event_PlayDistance popup = popupObject.GetComponent<Popup_Event_PlayDistance>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
			case POPUPTYPE.EVENT_REVIEW://리뷰보내기
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_Review);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_Event_Review popup = popupObject.GetComponent<Popup_Event_Review>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
			case POPUPTYPE.EVENT_REVIEW_RESULT://리뷰보상 알림
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_Review_Result);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_Event_Review popup = popupObject.GetComponent<Popup_Event_Review>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
			case POPUPTYPE.EVENT_INVITE_BONUS:
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_InviteBonus);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_Event_InviteBonus popup = popupObject.GetComponent<Popup_Event_InviteBonus>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
			case POPUPTYPE.EVENT_DAILY_BONUS:
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_DailyBonus);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_Event_DailyBonus popup = popupObject.GetComponent<Popup_Event_DailyBonus>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
            case POPUPTYPE.EVENT_TG:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_TG);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_TgEvent popup = popupObject.GetComponent<Popup_TgEvent>();
                    popupObject.SetActive(true);
                    m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.EVENT_TG_ENCHANTHERO:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_TG_EnchantHero);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
                    Popup_Event_TG_EnchantHero popup = popupObject.GetComponent<Popup_Event_TG_EnchantHero>();
                    popupObject.SetActive(true);
                    m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
            case POPUPTYPE.EVENT_TG_TRIALTOKEN:
                {
                    GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_TG_HeroToken);
                    popupObject.transform.parent = parent;
                    popupObject.transform.localPosition = Vector3.zero;
                    popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
                    popupObject.transform.localScale = Vector3.one;
					PopUp_Event_TG_TrialToken popup = popupObject.GetComponent<PopUp_Event_TG_TrialToken>();
                    popupObject.SetActive(true);
                    m_CurrentPopup = popupObject;

                    popup.Show(popupInfo._param);
                }
                break;
			case POPUPTYPE.EVENT_RECHARGE:
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Event_EventRecharge);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_Event_EventRecharge popup = popupObject.GetComponent<Popup_Event_EventRecharge>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
			case POPUPTYPE.HERO_DECKCHANGE:
				{
					GameObject popupObject = (GameObject)Instantiate(prefab_Popup_Deck_HeroChange);
					popupObject.transform.parent = parent;
					popupObject.transform.localPosition = Vector3.zero;
					popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
					popupObject.transform.localScale = Vector3.one;
					Popup_DeckController popup = popupObject.GetComponent<Popup_DeckController>();
					popupObject.SetActive(true);
					m_CurrentPopup = popupObject;

					popup.Show(popupInfo._param);
				}
				break;
			default:
                // Reached for any POPUPTYPE without a case; the exception goes to the caller, or
                // ends the coroutine when GetNextPopup made the call, after the entry was already
                // dequeued.
                throw new System.Exception("Not define Type : POPUPMANGER");
        }


    }

	/// <summary>
	/// Spawns a dialog as each case above does: under the parent at its depth, active, and the
	/// current popup, ready for its Show.
	/// </summary>
	GameObject SpawnPopup(GameObject prefab)
	{
		GameObject popupObject = (GameObject)Instantiate(prefab);
		popupObject.transform.parent = parent;
		// The whole position is set in one assignment after parenting, giving the same final
		// placement as the switch cases.
		popupObject.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + CurrentDialogDepth());
		popupObject.transform.localScale = Vector3.one;
		popupObject.SetActive(true);
		m_CurrentPopup = popupObject;
		return popupObject;
	}

	/// <summary>
	/// Queues a BUY_GOLD request with empty title and contents, then asks for the next popup;
	/// because the queue is first-in first-out, an older pending entry is shown first and this one
	/// waits for a later ShowPopupNext.
	/// </summary>
	public void DefaultBuyGoldPopUp()
	{
		PopUp_BuyGold_param param = new PopUp_BuyGold_param();
		param._contents = string.Empty;
		param._title = string.Empty;

		PopupInfo popupInfo = new PopupInfo(POPUPTYPE.BUY_GOLD, param);
		Add(popupInfo);

		ShowPopupNext();
	}

	/// <summary>
	/// Same sequence as DefaultBuyGoldPopUp, for a BUY_SHIELDENERGY request with empty texts.
	/// </summary>
	public void DefaultBuyShieldPopUp()
	{
		PopUp_BuyShieldPoint_param param = new PopUp_BuyShieldPoint_param();
		param._contents = string.Empty;
		param._title = string.Empty;

		PopupInfo popupInfo = new PopupInfo(POPUPTYPE.BUY_SHIELDENERGY, param);
		Add(popupInfo);

		ShowPopupNext();
	}

	/// <summary>
	/// Same sequence again for a BUY_CASH request with empty texts, with a log line first.
	/// </summary>
	public void DefaultBuyCash()
	{
		Debug.Log("DefaultBuyCash");
		PopUp_BuyCash_param param = new PopUp_BuyCash_param();
		param._contents = string.Empty;
		param._title = string.Empty;
		PopupInfo popupInfo = new PopupInfo(POPUPTYPE.BUY_CASH, param);
		Add(popupInfo);

		ShowPopupNext();
	}

	public void DefalutFailedOfShortage()
	{
	}
}
