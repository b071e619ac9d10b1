/*
 * Runs a persistent singleton that sends three kinds of requests to a game server: friend scores,
 * a rank-point upload and the friend list. Each request kind keys a NetMainTime in a dictionary,
 * which holds its callbacks and connection state. Update ticks every entry each frame and rebuilds
 * a list of the kinds not yet Connected. Each Send method goes through StartConnection. Under test
 * settings that fires a callback at once; otherwise it resets the entry, asks it to connect to the
 * current IP and port, and starts the matching coroutine by name. Each coroutine waits for the
 * socket to connect, sends its request through the entry's ClientSocketData and marks the entry
 * Connected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//--同DataReceiveComplete()返回的数据相对应
public enum eProc
{
    //--服务器处理process名字写在下面

    None = 0,
    PROC_SAVE_AND_LOAD				= 1,            //--存档,如果我们的次数超了req里会提示玩家是否吃药,如果都不吃就退回到游戏待机画面
    PROC_GET_FRIEND_SCORE	        = 7,            //--获取ToMe,到我好友列表里
    PROC_UPDATE_RANK_POINT	        = 8,            //--上传游戏结束后的比分
    PROC_GET_FRIEND_LIST	        = 9,            //--请求好友列表

}


public class NetworkMain : MonoBehaviour
{
    public bool			m_UseTCPNetwork = false;
    public bool			m_UseTCPTest = false;

    //--不要删掉！真实链接
    [SerializeField] string m_strIP;
	[SerializeField] int m_iPort;
        
    [SerializeField] string m_strTestIP;
    [SerializeField] int m_iTestPort;

    /// <summary>
    /// Read in StartConnection when a request starts, so switching m_UseTCPTest changes the target
    /// only for requests started afterwards.
    /// </summary>
    public string IP
    {
        get 
		{ 
			if (m_UseTCPTest)
			{
				//--不要删掉！
				Debug.LogWarning("TCT is test mode");
				return m_strTestIP; 
			}
			return m_strIP;
		}
    }
    public int Port
    {
        get 
		{ 
			if (m_UseTCPTest)
			{
				//--不要删掉！
				Debug.LogWarning("TCT is test mode");
				return m_iTestPort; 
			}
			return m_iPort;
		}
    }

    static private NetworkMain s_Instance = null;

    /// <summary>
    /// Looks for an existing NetworkMain in the scene first and only instantiates the
    /// Misc/NetworkMain prefab from Resources if none is found; that prefab must carry a
    /// NetworkMain component. Both paths run Init, so the instance survives scene loads.
    /// </summary>
    static public NetworkMain Instance()
    {
        if (s_Instance == null)
        {
            s_Instance = FindObjectOfType(typeof(NetworkMain)) as NetworkMain;
            if(s_Instance)
            {
                s_Instance.Init();
            }
        }

        if (s_Instance == null)
        {
            GameObject gb = Resources.Load("Misc/NetworkMain") as GameObject;
            GameObject Main = Instantiate(gb) as GameObject;
            Main.name = typeof(NetworkMain).ToString();
            s_Instance = Main.GetComponent<NetworkMain>();
            s_Instance.Init();
        }

        return s_Instance;
    }

    /// <summary>
    /// Routes through Instance so an object placed in a scene becomes the singleton; if several
    /// exist, whichever FindObjectOfType returns is kept.
    /// </summary>
    void Awake()
    {
        Instance();
    }

    void Start()
    {

    }

    /// <summary>
    /// Reset runs in the editor when the component is added or reset, giving the object the same
    /// class name that Instance gives the prefab copy.
    /// </summary>
    void Reset()
    {
        gameObject.name = typeof(NetworkMain).ToString();
    }

    void OnDestroy()
    {
        ShutDown();
    }

    void Init()
    {
		Application.DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Sets the live address and pre-creates an entry with no callbacks for each of the three
    /// request kinds; StartConnection later reuses these entries.
    /// </summary>
    public void Initialize()
    {
		// Overwrites the serialized m_strIP and m_iPort; while m_UseTCPTest is on, IP and Port
		// still return the test fields.
		SetIP("203.0.113.10", 21331); //--不要删掉！--选择测试服务器
        
        AddConnectState(eProc.PROC_GET_FRIEND_SCORE, NetMainTime.E_NetTime.None, null, null);
        AddConnectState(eProc.PROC_UPDATE_RANK_POINT, NetMainTime.E_NetTime.None, null, null);
        AddConnectState(eProc.PROC_GET_FRIEND_LIST, NetMainTime.E_NetTime.None, null, null);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateConnectState();
    }

    public void SetIP(string strIP, int iPort)
    {
        Debug.Log("IP = " + strIP + ":" + iPort);
        m_strIP = strIP;
        m_iPort = iPort;
    }

    List<eProc> m_ListConnectState = new List<eProc>();
    Dictionary<eProc, NetMainTime> m_DicConnectState = new Dictionary<eProc, NetMainTime>();
    Rect m_rtBtn = new Rect(0f, 0f, 0f, 0f);
    /// <summary>
    /// Creates the entry on first use and reuses it afterwards, so each request kind has at most
    /// one NetMainTime. Both callbacks are replaced on every call, so passing null clears earlier
    /// ones, and the state is set to eNetState.
    /// </summary>
    public void AddConnectState(eProc Proc, NetMainTime.E_NetTime eNetState, DelDataReceiveComplete completeFunc, DelDataReceiveFail failFunc)
    {
        NetMainTime NetState = null;
        if (m_DicConnectState.ContainsKey(Proc))
        {
            NetState = m_DicConnectState[Proc];
        }
        else
        {
            NetState = new NetMainTime();
            m_DicConnectState[Proc] = NetState;
        }

        NetState.DelComplete = completeFunc;
        NetState.DelFail = failFunc;
        NetState.SetNetTimeState(eNetState);
    }

    /// <summary>
    /// Does nothing for a request kind that has no entry yet.
    /// </summary>
    public void SetConnectState(eProc Proc, NetMainTime.E_NetTime eNetState)
    {
        if (m_DicConnectState.ContainsKey(Proc))
        {
            NetMainTime NetState = m_DicConnectState[Proc];
            NetState.SetNetTimeState(eNetState);
        }
    }

    /// <summary>
    /// Returns null for an unregistered kind; the coroutines use the result directly and depend on
    /// StartConnection having added the entry before they start.
    /// </summary>
    public NetMainTime GetConnectState(eProc Proc)
    {
        if (m_DicConnectState.ContainsKey(Proc))
        {
            return m_DicConnectState[Proc];
        }
        return null;
    }

    private void UpdateConnectState() 
    {
        // The list is cleared and refilled each frame, so it holds the kinds whose state after
        // this frame's tick is not Connected.
        m_ListConnectState.Clear();
        foreach (KeyValuePair<eProc, NetMainTime> Item in m_DicConnectState)
        {
            NetMainTime NetState = Item.Value;
            NetState.Update();
            if (NetState.NetTimeState != NetMainTime.E_NetTime.Connected)
            {
                m_ListConnectState.Add(Item.Key);
            }
        }
    }

    public void ConnectToServer()
    {
    }

    public void ShutDown()
    {
    }

    public void SendProcGetFriendScore(DelDataReceiveComplete complete, DelDataReceiveFail fail)
    {
        StartConnection(eProc.PROC_GET_FRIEND_SCORE, "IE_GetFriendScore", complete, fail);
    }

    int m_iScore = 0;
    int m_iDistance = 0;
    /// <summary>
    /// Score and distance are kept in fields because the coroutine is started by name and takes no
    /// arguments; a second call before the coroutine sends overwrites them.
    /// </summary>
    public void SendProcUpdateRankPoint(int iScore, int iDistance, DelDataReceiveComplete complete, DelDataReceiveFail fail)
    {
        m_iScore = iScore;
        m_iDistance = iDistance;

        StartConnection(eProc.PROC_UPDATE_RANK_POINT, "IE_UpdateRankPoint", complete, fail);
    }

    public void SendProcGetFriendList(DelDataReceiveComplete complete, DelDataReceiveFail fail)
    {
        StartConnection(eProc.PROC_GET_FRIEND_LIST, "IE_GetFriendList", complete, fail);
    }

    /// <summary>
    /// The test flags are checked first: TCPDisabled reports success and TCPSimulateDisconnected
    /// reports failure, without touching the network or the state entries.
    /// </summary>
    private void StartConnection(eProc eproc,string coroutine, DelDataReceiveComplete complete, DelDataReceiveFail fail)
    {
        if (NetworkSettings.TCPDisabled)
        {
            //--测试用，TCP不可用
            if (complete != null)
            {
                complete();
            }
            return;
        }

        if (NetworkSettings.TCPSimulateDisconnected)
        {
            //--测试用，TCP未连接
            if (fail != null)
            {
                fail();
            }
            return;
        }

        // Resets the entry to None with this call's callbacks before ConnectToServer, so callbacks
        // from an earlier request of the same kind are dropped.
        AddConnectState(eproc, NetMainTime.E_NetTime.None, complete, fail);
        GetConnectState(eproc).ConnectToServer(IP, Port);

        // StartCoroutine with a string finds the method by name, so the strings passed by the Send
        // methods must match the IE_ method names exactly.
        StartCoroutine(coroutine);
    }

    //====================================================
    //                  接  口
    //====================================================
    private IEnumerator IE_GetFriendScore()
    {
        // Yields one frame per pass; if the connection never succeeds and the socket stays open,
        // this loop never ends and no fail callback runs.
        while (GetConnectState(eProc.PROC_GET_FRIEND_SCORE).ClientSocketData != null && !GetConnectState(eProc.PROC_GET_FRIEND_SCORE).ClientSocketData.IsConnected())
        {
            yield return false;
        }
        // A null ClientSocketData ends the coroutine without sending and without marking the entry
        // Connected.
        if (GetConnectState(eProc.PROC_GET_FRIEND_SCORE).ClientSocketData == null)
        {
            yield break;
        }

        // Collects the Wid of each friend in the user's friend info into one list, which is sent
        // in a single request.
        FriendInfo info = MyApplication.Instance.UserInfoManager.GetFriendInfo();
        System.Collections.IEnumerator ie = info.GetUnitInfosEnumerator();
        System.Collections.Generic.List<int> listWid = new System.Collections.Generic.List<int>();
        while (ie.MoveNext())
        {
            FriendUnitInfo unit = (FriendUnitInfo)ie.Current;
            listWid.Add(unit.Wid);
        }
        GetConnectState(eProc.PROC_GET_FRIEND_SCORE).ClientSocketData.SendProcGetFriendScore(listWid);
        listWid.Clear();

        // Marking the entry Connected after sending removes it from m_ListConnectState on the next
        // Update.
        SetConnectState(eProc.PROC_GET_FRIEND_SCORE, NetMainTime.E_NetTime.Connected);
        yield return true;
    }

    private IEnumerator IE_UpdateRankPoint()
    {
        while (GetConnectState(eProc.PROC_UPDATE_RANK_POINT).ClientSocketData != null && !GetConnectState(eProc.PROC_UPDATE_RANK_POINT).ClientSocketData.IsConnected())
        {
            yield return false;
        }
        if (GetConnectState(eProc.PROC_UPDATE_RANK_POINT).ClientSocketData == null)
        {
            yield break;
        }
        // Sends the current user's Wid with the score and distance stored by
        // SendProcUpdateRankPoint.
        UserInfo info = MyApplication.Instance.UserInfoManager.GetUserInfo();
        GetConnectState(eProc.PROC_UPDATE_RANK_POINT).ClientSocketData.SendProcUpdateRankPoint(info.Wid, m_iScore, m_iDistance);

        SetConnectState(eProc.PROC_UPDATE_RANK_POINT, NetMainTime.E_NetTime.Connected);
        yield return true;
    }

    private IEnumerator IE_GetFriendList()
    {
        while (GetConnectState(eProc.PROC_GET_FRIEND_LIST).ClientSocketData != null && !GetConnectState(eProc.PROC_GET_FRIEND_LIST).ClientSocketData.IsConnected())
        {
            yield return false;
        }
        if (GetConnectState(eProc.PROC_GET_FRIEND_LIST).ClientSocketData == null)
        {
            yield break;
        }

        UserInfo info = MyApplication.Instance.UserInfoManager.GetUserInfo();
        GetConnectState(eProc.PROC_GET_FRIEND_LIST).ClientSocketData.SendProcGetFriendList(info.Wid);

        SetConnectState(eProc.PROC_GET_FRIEND_LIST, NetMainTime.E_NetTime.Connected);
        yield return true;
    }
}
