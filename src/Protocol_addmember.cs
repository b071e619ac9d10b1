/*
 * Sends kid and device details as short keys, with a fixed type and "pf" value. On reply, it
 * stores ErrorCode and Wid for the caller. The two constructors differ only in where the device
 * strings come from: separate arguments or a DeviceInfo. Both then send the same fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Protocol_addmember : AProtocol 
{
	string _RecommendVer;
	string _CorecionVer;
	
	int _wid;
	int _update;

    string _kid;
    string _provider;
    string _productName;
    string _diviceOS;
    string _agency;
    string _resolutions;

	int _ErrorCode = -1;
	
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
	
    public string Kid {
        get { return _kid; }
    }
    public string Provider {
        get { return _provider; }
    }
    public string ProductName {
        get { return _productName; }
    }
    public string DiviceOS {
        get { return _diviceOS; }
    }
    public string Agency {
        get { return _agency; }
    }
    public string Resolutions {
        get { return _resolutions; }
    }

    public Protocol_addmember(string kid,
                                string provider,
                                string productName, 
                                string os,
                                string agency,
                                string resolutions,
                                DelegateProtocol onReceiveDelegate,NetworkManager _networkManager) : base(ProtocolType.addmember, _networkManager.GetProtocolURL(ProtocolType.addmember), onReceiveDelegate)
	{
        _kid = kid;
        _provider = provider;
        _productName = productName;
        _diviceOS = os;
        _agency = agency;
        _resolutions = resolutions;
	}

    /// <summary>
    /// Maps the DeviceInfo fields onto the request fields: Maker goes to "m", Design to "d", OS to
    /// "o", Communication to "c" and Resolutions to "r".
    /// </summary>
    public Protocol_addmember(string kid, DeviceInfo deviceInfo, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager) : base(ProtocolType.addmember, _networkManager.GetProtocolURL(ProtocolType.addmember), onReceiveDelegate)
    {
        _kid = kid;
        _provider = deviceInfo.Maker;
        _productName = deviceInfo.Design;
        _diviceOS = deviceInfo.OS;
        _agency = deviceInfo.Communication;
        _resolutions = deviceInfo.Resolutions;
    }

	protected override void BuildData (Dictionary <string , object > data , ref string addParam)
	{
		// The value is a char. In plain mode, ToString posts it as the text i.
		data.Add("t", 	'i');
        data.Add("kid", _kid);
        data.Add("m",   _provider); 
        data.Add("d",   _productName);
        data.Add("o",   _diviceOS);
        data.Add("c",   _agency);
        data.Add("r",   _resolutions);  
        data.Add("pf", 	"dv");
	}

	protected override void ParseData (Dictionary <string , object > data)
	{
		// ErrorCode and Wid are both read whatever the result code is, so the reply must contain
		// both keys. If either is missing, the lookup throws, the base class logs it, and the
		// delegate is not called.
		_ErrorCode = System.Convert.ToInt32(data["ErrorCode"]);
		
		_wid = System.Convert.ToInt32(data["Wid"]);
		
		_onReceiveDelegate( this );
	}
}
