/*
 * A Unity singleton that starts Google Play in-app billing and forwards inventory, purchase and
 * consume requests to the GoogleIAB plugin. Instance() reuses an IABMng already in the scene or
 * instantiates the Resources prefab "Misc/IABMng", then marks it to survive scene loads.
 * Initialize() calls StartIAB, which runs at most once while InitCheck stays true, turns on
 * signature auto-verification and initializes with a passed key or one of two serialized keys.
 * Calls must follow that order: StartIAB first, then Net_QueryInventory (InitComplete does this
 * with m_Skus), then purchase or consume calls.
 */
using UnityEngine;

//딜리게이트 설정
public delegate void DelDataReceiveComplete();
public delegate void DelDataReceiveFail();
public delegate void DelDataReceiveCancel();

public class IABMng : MonoBehaviour
{
    #region - Common - 변수 정의
    
    #endregion - Common - 변수 정의
    
    #region - Variable - 변수 정의
    
    #endregion - Variable - 변수 정의
    
    #region - Inspecter -
    
    /// <summary>
    /// Assigned in the inspector and exposed through the EventListener and StoreKitListener
    /// properties.
    /// </summary>
    [SerializeField]	GoogleIABEventListener		m_EventListener = null;
    [SerializeField]	StoreKitEventListener		m_StoreKitEventListener = null;
    #endregion - Inspecter -

    #region - Property -
    #region - Property Variale -
    /// <summary>
    /// Cached singleton. OnApplicationQuit sets it back to null, so a later Instance() call
    /// searches again.
    /// </summary>
    static IABMng s_Instance = null;

    /// <summary>
    /// Guards StartIAB. It is set to true before GoogleIAB.init runs, so a failed init is not
    /// retried unless InitCheck is set back to false.
    /// </summary>
    bool m_bInitCheck = false;
    public bool InitCheck { set{ m_bInitCheck = value; } get{ return m_bInitCheck; } }

    
      #endregion - Property Variale -
    #region - Property Funcion -
    public GoogleIABEventListener EventListener
    {
        set{ m_EventListener = value; }
        get{ return m_EventListener; }
    }
    
    public StoreKitEventListener StoreKitListener
    {
        set{ m_StoreKitEventListener = value; }
        get{ return m_StoreKitEventListener; }
    }

    string m_strSku;
    /// <summary>
    /// Product ids passed as-is to GoogleIAB.queryInventory. QueryComplete accepts null here.
    /// </summary>
    string[] m_Skus;
    
    public string[] Skus
    {
    	set{ m_Skus = value; }
    	get{ return m_Skus; }
    }

    //Delgate
    DelDataReceiveComplete DelBuyComplete;
    DelDataReceiveFail DelBuyFail;

		/// <summary>
		/// When StartIAB gets no key, true selects m_Key and false selects m_MarvelKey.
		/// </summary>
		[SerializeField] bool UseStudioEXVersion = true;
		
		/* Pro Version */
		[SerializeField] string m_Key                       = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";	// your public key from the Android developer portal
		[SerializeField] string m_MarvelKey                 = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_RELEASE";	// your public key from the Android developer portal
		
    #endregion - Property Function -
    #endregion - Property -

	#region - Common - Function

    // 싱글톤 변수
    public static IABMng Instance() 
    {
        // First looks for an IABMng already loaded in the scene.
        if (s_Instance == null)
        {
            s_Instance = FindObjectOfType(typeof(IABMng)) as IABMng;

            if (s_Instance)
            {
                s_Instance.Init();
            }
        }

        if (s_Instance == null)
        {
            // Fallback: the prefab must exist under a Resources folder at Misc/IABMng and carry an
            // IABMng component, or the next lines fail.
            GameObject go = Resources.Load("Misc/IABMng") as GameObject;
            GameObject goInstance = Instantiate(go) as GameObject;
            // Replaces the "(Clone)" suffix so the object is named after the type, as Reset does.
            goInstance.name = typeof(IABMng).ToString();
            s_Instance = goInstance.GetComponent<IABMng>();
            s_Instance.Init();
        }

        return s_Instance;
    }

    void Init()
    {
        // Init can run more than once on the same object, because both Instance() and Awake call
        // it.
        DontDestroyOnLoad(this);
    }

    // Sets up all initial values.
    void Awake()
    {
        // Init is applied to the singleton, so a second IABMng that awakens later marks the
        // existing instance rather than itself.
        Instance().Init();
    }

    void Start()
    {
    }

    void Reset()
    {
        // Reset runs in the editor when the component is added or reset.
        gameObject.name = typeof(IABMng).ToString();
    }

	#endregion - Common - Function

    #region - Network -
    
    // 서버에서 결재 로직을 타지 않고 로컬의 배포용 키를 사용하기 위해 ShopUIMng에서 콜백하기 위한 함수
    public void Initialize()
	{
		StartIAB(
			InitComplete,
			InitFail
		);
	}

	//어플 종료 시 클리어
	void OnApplicationQuit()
	{
		GoogleIAB.unbindService();
		s_Instance = null;
    }

    void InitComplete()
    {
        // After init, queries the inventory for m_Skus with QueryComplete and QueryFail as
        // callbacks.
        Net_QueryInventory(QueryComplete, QueryFail);
    }

    void InitFail()
    {
        Debug.Log("Init Fail");
    }

    #region - QueryInventory -
    void QueryComplete()
    {
        string strMessage = string.Empty;
        // Builds a log line. For Skus {"a","b"} it gives "a, b, ", and for null Skus it gives an
        // empty string.
        if( Skus != null )
		{
	        for( int i = 0; i < Skus.Length; ++i )
	        {
	            strMessage += Skus[i] + ", ";
	        }
		}
		
        Debug.Log("QueryComplete : " + strMessage);
    }

    void QueryFail()
    {
        Debug.Log("Query Fail");
    }

    //depreciated
    void QueryInventoryComplete()
    {
    }

    //depreciated
    void QueryInventoryFail()
    {
    }
    #endregion - QueryInventory - : depreciated

    #region - Purchase -
    //구글결제 설정
    public void StartIAB(DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc, string strKey = null)
    {
		if( EventListener != null )
		{
		}
		
        // Any later call returns here with no effect, even one that passes a different key.
        if(InitCheck)
        {
            return;
        }

        InitCheck = true;

        GoogleIAB.setAutoVerifySignatures(true);
		// A non-null strKey wins in both branches. Otherwise the flag chooses between the two
		// serialized keys.
		if (UseStudioEXVersion) {
			if (strKey != null) {
				GoogleIAB.init(strKey);
			} else {
				GoogleIAB.init(m_Key);
			}
		} else {
			if (strKey != null) {
				GoogleIAB.init(strKey);
			} else {
				GoogleIAB.init(m_MarvelKey);
			}
		}
    }


    public void Net_QueryInventory(DelDataReceiveComplete CompleteFunc,DelDataReceiveFail FailFunc)
    {
        // Sends the m_Skus array as it stands at call time.
        GoogleIAB.queryInventory(m_Skus);
    }


    /// <summary>
    /// Passes the sku straight to the plugin.
    /// </summary>
    public void Net_PurchaseProduct(string strSku, DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc, DelDataReceiveCancel CancelFunc)
    {
		if( EventListener != null )
		{
		}

		GoogleIAB.purchaseProduct( strSku );
    }

    public void Net_ConsumeProduct(string strSku, DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc)
    {
		if( EventListener != null )
		{
		}

		GoogleIAB.consumeProduct( strSku );
	}

	public void Net_ConsumeProducts(string[] strSkus, DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc)
	{
		if( EventListener != null )
		{
		}
		
		GoogleIAB.consumeProducts(strSkus);
	}

	// iOS Purchase
	public void Net_iOS_GetCanMakePayments(DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc)
	{
	}
	public void Net_iOS_GetProductData(string[] productIdentifiers, DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc)
	{
	}
	public void Net_iOS_PurchaseProduct(string strProductIdentifier, DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc, DelDataReceiveCancel CancelFunc)
	{
	}
    #endregion - Purchase - 
    #endregion - Network - 
}
