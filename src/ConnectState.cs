/*
 * Tracks one network request through the states None, Connected, Complete and Fail, and runs the
 * caller's completion or failure callback when the matching setter is called. Callers set Type and
 * the callbacks, call SetNetConnectStart on sending, then SetNetConnectComplete or
 * SetNetConnectFail. IsDone, IsConnected and IsFail read the state. No setter checks the current
 * state, so calls in any order are accepted, and a callback fires each time its setter runs.
 */
using UnityEngine;
using ConnectType = eProc;
using E_NetConnectState = NetMainTime.E_NetTime;

public class ConnectState
{
    ConnectType					m_Type;
    E_NetConnectState           m_eNetConnectState;
    DelDataReceiveComplete		m_DelCompleteFunc;
    DelDataReceiveFail			m_DelFailFunc;

    public ConnectState()
    {
        // SetNetConnectInit resets only the state and keeps Type and both callbacks, so a reused
        // object reports to the same listeners.
        SetNetConnectInit();
    }

    public ConnectType Type
    {
        get { return m_Type; }
        set { m_Type = value; }
    }

    public E_NetConnectState NetConnectState
    {
        get { return m_eNetConnectState; }
    }

    public DelDataReceiveComplete Del_CompleteFunc
    {
        get { return m_DelCompleteFunc; }
        set { m_DelCompleteFunc = value; }
    }

    public DelDataReceiveFail Del_FailFunc
    {
        get { return m_DelFailFunc; }
        set { m_DelFailFunc = value; }
    }

    public bool IsDone
    {
        get
        {
            if (m_eNetConnectState == E_NetConnectState.Complete)
                return true;
            return false;
        }
    }

    public bool IsConnected
    {
        get
        {
            if (m_eNetConnectState == E_NetConnectState.Connected)
                return true;
            return false;
        }
    }

    public bool IsFail
    {
        get
        {
            if (m_eNetConnectState == E_NetConnectState.Fail)
                return true;
            return false;
        }
    }


    public void		Update()
    {

    }

    public void		SetNetConnectInit()
    {
        m_eNetConnectState = E_NetConnectState.None;
    }

    public void		SetNetConnectStart()
    {
        m_eNetConnectState = E_NetConnectState.Connected;
    }

    public void		SetNetConnectComplete()
    {
        // The state is set before the callback, so a callback that reads IsDone already sees true.
        m_eNetConnectState = E_NetConnectState.Complete;

        if (Del_CompleteFunc != null)
            Del_CompleteFunc();
    }

    public void 	SetNetConnectFail()
    {
        m_eNetConnectState = E_NetConnectState.Fail;

        // With no failure callback, the failure is still reported through Unity's error log,
        // naming the request Type.
        if (Del_FailFunc != null)
            Del_FailFunc();
        else
            NetConnectWarning();
    }

    private void 	NetConnectWarning()
    {
        Debug.LogError("NetConnectWarning : Connection for '" + m_Type + "' failed.");
    }
}
