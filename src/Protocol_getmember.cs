/*
 * Sends the kid, kid2 and cid given to the constructor, plus a fixed "pf" value, and reads
 * ErrorCode, Wid and Update from the reply before invoking the callback with this object. All
 * three results are read without any check on ErrorCode, so a caller decides what Wid and Update
 * mean by checking ErrorCode itself.
 */
using System;
using System.Collections.Generic;

public class Protocol_getmember : AProtocol
{
	private string _kid;
    private string _kid2;
    private string _cid;

    private string _RecommendVer;
    private string _CorecionVer;

	private int _wid;
    private int _update;
    
    private int _ErrorCode = -1;
    public Protocol_getmember(string kid, string kid2, string cid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.getmember, _networkManager.GetProtocolURL(ProtocolType.getmember), onReceiveDelegate)
	{
		_kid = kid;
        _kid2 = kid2;
        _cid = cid;
		// Logs both kid values at construction; cid is not logged.
		Debug.Log(string.Format("Protocol_getmember kid={0}, kid2={1}.", _kid, _kid2));
	}
    public int ErrorCode
    {
        get { return _ErrorCode; }
    }
	public int Wid
    {
        get { return _wid; }
    }
    public int Update
    {
        get { return _update; }
    }
	protected override void BuildData(Dictionary<string, object> data, ref string addParam)
	{
		data.Add("kid", _kid);
        data.Add("kid2", _kid2);
		data.Add("pf", "dv");
		data.Add("cid", _cid);
	}
	
	protected override void ParseData(Dictionary<string, object> data)
	{
        // Read from every reply but not exposed, so both keys must be present or parsing throws
        // before the callback.
        _RecommendVer = data["RecommendVer"].ToString();
        _CorecionVer = data["CorecionVer"].ToString();
        
		// Unlike the profile protocols, Wid and Update are read regardless of the code, so a
		// failure reply must still carry both keys.
		_ErrorCode = Convert.ToInt32(data["ErrorCode"]);
		_wid = Convert.ToInt32(data["Wid"]);
        _update = Convert.ToInt32(data["Update"]);
		
		_onReceiveDelegate(this);
	}
}
