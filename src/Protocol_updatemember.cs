/*
 * Sends a kid plus device details to the updatemember protocol and reads back an error code and a
 * wid. The two constructors fill the same six fields, one from separate strings and one from a
 * DeviceInfo, and the getters return them as given. BuildData also adds two fixed values.
 * ParseData stores the reply before calling the receive delegate with this object.
 */
using System;
using System.Collections.Generic;

public class Protocol_updatemember : AProtocol
{
    #region Variables

    private string _RecommendVer;
    private string _CorecionVer;
    private int _wid;
    private int _update;

    private string _kid;
    private string _provider;
    private string _productName;
    private string _diviceOS;
    private string _agency;
    private string _resolutions;

    private int _ErrorCode = -1;
    
    #endregion

    #region Constructors

    public Protocol_updatemember(string kid, string provider, string productName, string os, string agency, string resolutions, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                               : base(ProtocolType.updatemember, _networkManager.GetProtocolURL(ProtocolType.updatemember), onReceiveDelegate)
    {
        _kid = kid;
        _provider = provider;
        _productName = productName;
        _diviceOS = os;
        _agency = agency;
        _resolutions = resolutions;
    }

    /// <summary>
    /// Maps DeviceInfo's Maker, Design, OS, Communication and Resolutions onto provider, product
    /// name, OS, agency and resolutions, in that order.
    /// </summary>
    public Protocol_updatemember(string kid, DeviceInfo deviceInfo, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                               : base(ProtocolType.updatemember, _networkManager.GetProtocolURL(ProtocolType.updatemember), onReceiveDelegate)
    {
        _kid = kid;
        _provider = deviceInfo.Maker;
        _productName = deviceInfo.Design;
        _diviceOS = deviceInfo.OS;
        _agency = deviceInfo.Communication;
        _resolutions = deviceInfo.Resolutions;
    }

    #endregion

    #region Properties

    public int ErrorCode
    {
        get
        {
            return _ErrorCode;
        }
    }

    public int Wid
    {
        get
        {
            return _wid;
        }
    }

    public int Update
    {
        get
        {
            return _update;
        }
    }

    public string Kid
    {
        get
        {
            return _kid;
        }
    }

    public string Provider
    {
        get
        {
            return _provider;
        }
    }

    public string ProductName
    {
        get
        {
            return _productName;
        }
    }

    public string DiviceOS
    {
        get
        {
            return _diviceOS;
        }
    }

    public string Agency
    {
        get
        {
            return _agency;
        }
    }

    public string Resolutions
    {
        get
        {
            return _resolutions;
        }
    }

    #endregion

    #region Override

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        // The value under t is the char 'u', not a string, so it enters the dictionary boxed as a
        // char; pf is always the string "dv".
        data.Add("t", 'u');

        data.Add("kid", _kid);
        data.Add("m", _provider);
        data.Add("d", _productName);
        data.Add("o", _diviceOS);
        data.Add("c", _agency);
        data.Add("r", _resolutions);
        data.Add("pf", "dv");
    }

    /// <summary>
    /// Wid is read after ErrorCode, and both keys must be present. A missing key throws before the
    /// delegate, leaving Wid at 0 and, if ErrorCode was the one missing, ErrorCode at -1.
    /// </summary>
    protected override void ParseData(Dictionary<string, object> data)
    {
        _ErrorCode = Convert.ToInt32(data["ErrorCode"]);

        _wid = Convert.ToInt32(data["Wid"]);

        _onReceiveDelegate(this);
    }

    #endregion
}
