/*
 * Shows network popups with OK or OK/Cancel buttons, one at a time, from a single instance that
 * survives scene loads. ShowPopup displays an entry at once only when nothing is open under
 * parent; otherwise it queues the entry. The queue drains only when OnClosePopup is called, which
 * clears the current popup and shows the next entry after the frame ends. Every popup sits at the
 * same fixed z of -200 under parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkPopupInfo
{
  public NETWORKPOPUPTYPE popupType;
  public object _param;

  public NetworkPopupInfo(NETWORKPOPUPTYPE _popupType, object __param)
  {
    this.popupType = _popupType;
    this._param = __param;
  }
}

public class NetworkPopUpManager : MonoBehaviour
{
  public const float DIALOG_DEPTH = -200f;
  public Queue<NetworkPopupInfo> popups = new Queue<NetworkPopupInfo>();
  private static NetworkPopUpManager instance;
  [SerializeField]
  private Transform parent;
  [SerializeField]
  private GameObject prefab_Popup_OK;
  [SerializeField]
  private GameObject prefab_Popup_OK_Cancel;
  [SerializeField]
  private float inDepth;
  [SerializeField]
  private ProgressBar _ProgressBar;
  /// <summary>
  /// Set by _showPopup and cleared by OnClosePopup. Together with parent's child count, it decides
  /// between showing now and queuing.
  /// </summary>
  private GameObject m_CurrentPopup;

  public static NetworkPopUpManager Instance
  {
    get
    {
      return NetworkPopUpManager.instance;
    }
  }

  private void Awake()
  {
    // A second instance, for example from reloading a scene that contains one, is destroyed at
    // once, so only the first remains the singleton.
    if (null != NetworkPopUpManager.instance)
    {
      UnityEngine.Object.DestroyImmediate(this.gameObject);
    }
    else
    {
      NetworkPopUpManager.instance = this;
      UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }
  }

  public void ShowPopup(NetworkPopupInfo popupInfo)
  {
    // Both checks must pass: a popup still under parent sends the entry to the queue, even after
    // OnClosePopup has cleared m_CurrentPopup.
    if (null == this.m_CurrentPopup && this.parent.GetChildCount() == 0)
      this._showPopup(popupInfo);
    else
      this._add(popupInfo);
  }

  public void StartProgress()
  {
    this._ProgressBar.StartProgress();
  }

  public void EndProgress()
  {
    this._ProgressBar.StopProgress();
  }

  private void _showPopupNext()
  {
    this.StartCoroutine(this.__showPopupNext());
  }

  /// <summary>
  /// Dequeues one entry after the frame ends; an empty queue shows nothing.
  /// </summary>
  private IEnumerator __showPopupNext()
  {
    yield return new WaitForEndOfFrame();
    if (this.popups.Count > 0)
    {
      NetworkPopupInfo popupInfo = this.popups.Dequeue();
      this._showPopup(popupInfo);
    }
  }

  private void _add(NetworkPopupInfo popupInfo)
  {
    this.popups.Enqueue(popupInfo);
  }

  private void _showPopup(NetworkPopupInfo popupInfo)
  {
    // Only logs; the popup is still created alongside the existing one.
    if (this.parent.GetChildCount() > 0)
      Debug.LogWarning("NetworkPopupMananger : Show Popup Error, there is already a network popup.");
    switch (popupInfo.popupType)
    {
      case NETWORKPOPUPTYPE.OK:
        Debug.Log("Showing network popup with OK button.");
        GameObject gameObject1 = UnityEngine.Object.Instantiate(this.prefab_Popup_OK) as GameObject;
        gameObject1.transform.parent = this.parent;
        // Uses the literal -200, which equals DIALOG_DEPTH.
        gameObject1.transform.localPosition = new Vector3(0.0f, 0.0f, -200f);
        gameObject1.transform.localScale = Vector3.one;
        Popup_Ok component1 = gameObject1.GetComponent<Popup_Ok>();
        gameObject1.SetActive(true);
        this.m_CurrentPopup = gameObject1;
        component1.Show(popupInfo._param);
        break;
      case NETWORKPOPUPTYPE.OK_CANCEL:
        Debug.Log("Showing network popup with OK and Cancel buttons.");
        GameObject gameObject2 = UnityEngine.Object.Instantiate(this.prefab_Popup_OK_Cancel) as GameObject;
        gameObject2.transform.parent = this.parent;
        gameObject2.transform.localPosition = new Vector3(0.0f, 0.0f, -200f);
        gameObject2.transform.localScale = Vector3.one;
        Popup_OK_Cancel component2 = gameObject2.GetComponent<Popup_OK_Cancel>();
        gameObject2.SetActive(true);
        this.m_CurrentPopup = gameObject2;
        component2.Show(popupInfo._param);
        break;
      default:
        throw new Exception(string.Format("Not define Type : NetworkPopUpManager '{0}'.", popupInfo.popupType));
    }
  }

  public void OnClosePopup(GameObject popupObj)
  {
    this.m_CurrentPopup = null;
    this._showPopupNext();
  }
}
