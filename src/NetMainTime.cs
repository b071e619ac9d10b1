using UnityEngine;

/// <summary>
/// Tracks one request: Connected starts a timeout, and Complete or Fail is acted on at the next
/// Update, which shuts the socket and calls the matching delegate.
/// </summary>
public class NetMainTime
{
	public enum E_NetTime
	{
		None,
		Connected,
		Complete,
		Fail,		
	};

	private ClientSocket m_ClientSocket;

	public ClientSocket ClientSocketData
	{
		get { return m_ClientSocket; }
		set { m_ClientSocket = value; }
	}

	private float m_fUpdateTime;

	//NetMainTime에서 사용하는 변수 
	private float m_fOverTiem = 30.0f;

	public float OverTime
	{
		get { return m_fOverTiem; }
		set { m_fOverTiem = value; }
	}

	NetMainTime.E_NetTime m_eNetTime;

	public NetMainTime.E_NetTime NetTimeState
	{
		get { return m_eNetTime; }
	}

	//NetworkProcess 의 함수 포인터와 같은 것을 사용안하고 Delgator를 사용하여 NetMainTime과 Network.cs 와 연결 시킨다.
	DelDataReceiveComplete _delComplete;
	public DelDataReceiveComplete DelComplete
	{
		get { return _delComplete; }
		set { _delComplete = value; }
	}

	DelDataReceiveFail _delFail;
	public DelDataReceiveFail DelFail
	{
		get { return _delFail; }
		set { _delFail = value; }
	}

	/// <summary>
	/// 업데이트
	/// </summary>
	public void Update()
	{
		if (m_ClientSocket != null)
		{
			m_ClientSocket.Poll();
		}
		// The timeout runs only in Connected; after OverTime seconds, 30 by default, the state
		// becomes Fail.
		if (m_eNetTime == NetMainTime.E_NetTime.Connected)
		{
			m_fUpdateTime += UnityEngine.Time.deltaTime;

			if (m_fUpdateTime >= m_fOverTiem)
			{
				m_fUpdateTime = 0.0f;
				SetNetTimeState(NetMainTime.E_NetTime.Fail);
			}
		}
		else if (m_eNetTime == NetMainTime.E_NetTime.Complete)
		{
			SetComplete();
		}
		else if (m_eNetTime == NetMainTime.E_NetTime.Fail)
		{
			SetFail();
		}
	}

	/// <summary>
	///  하나의 Proc에 대한 현제 네트워크 상태를 옴겨 추후에는 
	///  이 함수 에서 정의된 변수에 따라 각각의 결과 처리 함수를 호출해 준다.
	/// </summary>
	/// <param name="eNetState"></param>
	public void SetNetTimeState(NetMainTime.E_NetTime eNetState)
	{
		Debug.Log("================================= TCP SetNetTimeState : " + eNetState.ToString());

		// Every state change restarts the timeout count.
		m_fUpdateTime = 0.0f;
		m_eNetTime = eNetState;


		switch (m_eNetTime)
		{
			case NetMainTime.E_NetTime.None:
				break;

			case NetMainTime.E_NetTime.Connected:
				break;

			case NetMainTime.E_NetTime.Complete:
				break;

			case NetMainTime.E_NetTime.Fail:
				break;


		}
	}


	void SetComplete()
	{
		Debug.Log("=================================TCP Recv Complete");
		m_eNetTime = NetMainTime.E_NetTime.None;
		// 다운로드가 종료되었기에 소켓 작용을 종료한다.
		ShutDown();
		// DelComplete and DelFail must be set before their states are reached; the socket is
		// already closed when they run.
		DelComplete();
	}

	void SetFail()
	{
		Debug.Log("=================================TCP Recv Fail");
		// 아예 None상태로 표시를 하여. 요청조차 하지 않도록 하자.
		m_eNetTime = NetMainTime.E_NetTime.None;
		//	헛발진하지 않도록 Async 종료.
		ShutDown();

		// 실패 하였으니 popUp 
		DelFail();
	}

	// 알고있는 IP 주소와 Port번호를 입력받아서 Client 주소 Port 번호를 만들어준다.
	public void ConnectToServer(string strIP, int iPort)
	{
		if (m_ClientSocket == null)
		{
			Debug.Log("=================================TCP Create ClientSocket !!");
			m_ClientSocket = new ClientSocket();
		}

		if (m_ClientSocket.IsConnected() == true)
		{
			Debug.Log("=================================TCP Server Connected Already !!");
			return;
		}

		// A successful connect does not set Connected, so the timeout starts only when a caller
		// does. A failed one calls DelFail before this returns.
		if (m_ClientSocket.Connect(strIP, iPort) == true)
		{
			Debug.Log("TCP Server Connect!! : " + strIP);
		}
		else
		{
			Debug.Log("TCP Server Connect Failed : " + strIP + ":" + iPort);
			SetFail();
		}
	}

	// AsyncMode로 동작되던 것을 멈춘다.
	void ShutDown()
	{
		Debug.Log("=================================TCP Shut Down!! ------------------------------");

		// Async 모드 정지
		if (m_ClientSocket != null)
		{
			m_ClientSocket.Close(0);
		}

		// Dropped so the next ConnectToServer builds a new ClientSocket.
		m_ClientSocket = null;
	}
}
