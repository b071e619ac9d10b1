/*
 * Runs one request and reply exchange with a web server. A subclass fills a dictionary of fields
 * in BuildData, and Send turns that dictionary into a WWWForm, then starts a WWW request to the
 * stored URL. When the network manager's encryption flag is set, the fields are JSON-encoded,
 * encrypted and posted as one field; otherwise each field is posted as plain text. The caller
 * polls Update until the request is done, uses CheckError to watch for an error or a 20-second
 * timeout, may call Retry to resend the same form, and then calls Receive. Receive decodes the
 * JSON reply, runs the inspection and version checks, and passes the dictionary to the subclass's
 * ParseData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class AProtocol
{
	ProtocolType _protocolType;
	string _relativeURL;
	/// <summary>
	/// The request in flight. Each send replaces it, and Update, GetError, CheckError and Receive
	/// read it.
	/// </summary>
	WWW _www;
	/// <summary>
	/// The last form built by Send. Retry resends it without calling the BuildData hooks again.
	/// </summary>
	WWWForm form;
	string _data;
	protected DelegateProtocol _onReceiveDelegate;
	
	AbstractCipher _encryption;
	
	/// <summary>
	/// Counts the seconds since the last send. Send(WWWForm) sets it to zero, and each CheckError
	/// call adds Time.deltaTime.
	/// </summary>
	float sendStartTime;
	
	public ProtocolType ProtocolType {
		get {
			return _protocolType;
		}
	}

    /// <summary>
    /// Optional hooks that are called only in encrypted mode. Whatever BuildPData adds is encrypted
    /// into the "pdata" field. Entries added by BuildGData and BuildSData are posted as plain
    /// fields.
    /// </summary>
    public virtual void BuildPData(Dictionary<string, object> pdata)
    {
    }

    public virtual void BuildGData(Dictionary<string, object> pdata)
    {
    }

    public virtual void BuildSData(Dictionary<string, object> pdata)
    {
    }

	protected AProtocol(ProtocolType protocolType, string relativeURL, DelegateProtocol onReceiveDelegate)
	{
		_protocolType = protocolType;
		_relativeURL = relativeURL;
		_onReceiveDelegate = onReceiveDelegate;
		_encryption = new CipherSystem();
	}
	
	/// <summary>
	/// The subclass adds its request fields here. It may also set addParam to extra text.
	/// </summary>
	protected abstract void BuildData(Dictionary<string, object> data, ref string addParam);
	
	protected abstract void ParseData(Dictionary<string, object> data);
	
	/// <summary>
	/// Serializes the subclass fields to JSON and, if addParam was set, appends "&amp;" and that
	/// text. For example, {"wid":5} with addParam "x=1" becomes {"wid":5}&amp;x=1.
	/// </summary>
	string BuildData()
	{
		Dictionary <string , object > data = new Dictionary<string , object> ();
		
		string addParam = null;
		BuildData(data, ref addParam);
		
		string data_str = MiniJSON.Json.Serialize(data);
		
		if(null != addParam)
			data_str = data_str + "&" + addParam;
		
		Debug.Log (":::::::" + data_str);
		
		return data_str;
	}
	
	public void Send()
	{
		Dictionary <string , object > data = new Dictionary<string , object> ();
		Dictionary<string, object> pdata = new Dictionary<string, object>();
		Dictionary<string, object> gdata = new Dictionary<string, object>();
        Dictionary<string, object> sdata = new Dictionary<string, object>();

        string addParam = null;
        BuildData(data, ref addParam);
        
        // The three optional dictionaries are filled only in encrypted mode, so in plain mode they
        // stay empty and add no fields.
        if (MyApplication.Instance.NetworkManager.IsEncryption == true)
        {
            BuildPData(pdata);
            BuildGData(gdata);
            BuildSData(sdata);
        }

        Debug.Log("[SEND] : " + _protocolType.ToString() + " " + _relativeURL);

        // A request with no fields leaves form null, so Send(form) issues a WWW request without a
        // form body.
        form = null;
		if (data.Count > 0)
		{
			form = new WWWForm();
			if (MyApplication.Instance.NetworkManager.IsEncryption == true)
			{
				// The whole data dictionary becomes one JSON string. It is encrypted with the
				// network manager's key, URL-escaped and posted as "data".
				string data_str = MiniJSON.Json.Serialize(data); 
				
			Debug.Log("[SEND] Json data = " + data_str);
			
			string chiper_data = _encryption.Encrypt(data_str, MyApplication.Instance.NetworkManager.EncryptKey);
			chiper_data = WWW.EscapeURL(chiper_data, System.Text.Encoding.UTF8);
			
			form.AddField("data", chiper_data);
			
			// The "pdata" field appears only when BuildPData added at least one entry.
			if (pdata.Count > 0) {
				string pdata_str = MiniJSON.Json.Serialize(pdata); 
				
				Debug.Log("[SEND] Json pdata = " + pdata_str);
				
				string encrypt_pdata = _encryption.Encrypt(pdata_str, MyApplication.Instance.NetworkManager.EncryptKey);
				encrypt_pdata = WWW.EscapeURL(encrypt_pdata, System.Text.Encoding.UTF8);
				
				form.AddField("pdata", encrypt_pdata);
			}
			
			// Each value is posted through ToString without a null check. The plain path below
			// skips null values instead.
			foreach(KeyValuePair < string , object > pair in gdata)
			{
				Debug.Log (pair.Key + " : " + pair.Value);
				form.AddField(pair.Key, pair.Value.ToString());
			}

            foreach (KeyValuePair<string, object> pair in sdata)
            {
                Debug.Log(pair.Key + " : " + pair.Value);
                form.AddField(pair.Key, pair.Value.ToString());
            }
			}
			else 
			{
				// Plain mode posts each entry as its own field, converted with ToString. Entries
				// with a null value are left out.
				foreach(KeyValuePair < string , object > pair in data)
				{
					Debug.Log("[SEND] Field data " + pair.Key + " : " + pair.Value);
					if(null != pair.Value)
						form.AddField(pair.Key, pair.Value.ToString());
				}
			}
		}
		Send(form);
	}
	
	void Send(WWWForm _wwwForm) 
	{
		// Restarts the timeout clock that CheckError advances.
		sendStartTime = 0.0f;
		
		if(null != _wwwForm)
			_www = new WWW(_relativeURL, _wwwForm);
		else
			_www = new WWW(_relativeURL);
	}
	
	/// <summary>
	/// Creates a new WWW from the stored form and resets the timer. The subclass fields are not
	/// rebuilt.
	/// </summary>
	public void Retry()
	{
		Send(form);
	}
	
	/// <summary>
	/// Returns false before any send and true once the WWW reports that it has finished.
	/// </summary>
	public bool Update() 
	{
		if (null == _www)
			return false;
		
		return _www.isDone;
	}
	
	public string GetError()
	{
		if (null == _www)
			return string.Empty;
		
		return _www.error;
	}
	
	/// <summary>
	/// The timeout only measures real time if this is called once per frame. At 30 frames per
	/// second, about 600 calls pass the 20-second limit, and the method then returns true even if
	/// the request is still running.
	/// </summary>
	public bool CheckError()
	{
		sendStartTime += Time.deltaTime;
		
		if(20.0f < sendStartTime)
		{
			return true;
		}
		
		if (null == _www)
			return false;
			
		return !string.IsNullOrEmpty(_www.error);
	}
	
	public void Receive()
	{
		if (null == _www)
		{
			Debug.LogError("[Receive Error : " + _protocolType.ToString() + "] www is null");	
			_onReceiveDelegate( this );
			return;
		}
		
		// A transport error is only logged here; processing goes on with whatever text arrived.
		if (_www.error != null)
		{
			Debug.Log("[Receive Error : " + _protocolType.ToString() + "] " + _www.error.ToString());
		}
		
		if (string.IsNullOrEmpty(_www.text))
			Debug.Log("[Receive Error : " + _protocolType.ToString() + "] is null of empty");
		
		LogManager.Log(LogLevel.essential, string.Format("Received ProtocolType : {0}\nReceived Data :\n{1}\nWWW :\n{2}", _protocolType, _www.text, _www), null);
		
		// An empty or null reply skips parsing and calls the delegate directly, so the caller is
		// still notified.
		if ((_www.text != null) && (_www.text != string.Empty)) {
			Dictionary<string, object> data = null;
			// If the reply is not valid JSON, or is not a JSON object, data is either left null or
			// the cast throws. A cast failure is caught and logged.
			try {
				data = (Dictionary<string, object>)MiniJSON.Json.Deserialize(_www.text);
			} catch (Exception) {
				Debug.Log(_protocolType + " Json.Deserialize Error " + _protocolType);
			}
			
			// The inspection and version checks run before ParseData. Any exception here is logged
			// and stops the remaining steps, including one caused by null data or by a key missing
			// in ParseData. In that case the delegate call inside ParseData is not reached.
			try {
				CheckInspection(data);
				CheckVersion(data);
		        ParseData(data);
			} catch (Exception exception) {
		        Debug.Log(string.Format("Protocol ParseData error in '{0}': {1}", _protocolType, exception));
			}
		}
		else {
			Debug.Log("_www.text Null : " + _protocolType.ToString());	
			_onReceiveDelegate( this );
		}
	}
	
	/// <summary>
	/// A missing "CorecionVer" key is only logged. Otherwise the application's CheckVersion
	/// decides, and a false result shows the version popup. Parsing continues in both cases.
	/// </summary>
	void CheckVersion( Dictionary<string, object> data )
	{
		if( !data.ContainsKey("CorecionVer") )
		{
			Debug.LogError("AProtocol : CheckVersion : ERROR : versionkey is empty ProtocolType = " + _protocolType.ToString());
		}
		else
		{
			string newVer = data["CorecionVer"].ToString();
			if (!MyApplication.Instance.CheckVersion(newVer))
			{
				PopupNetworkError.ShowVersionCheckErrorPopup();
			}
		}
	}

    /// <summary>
    /// Parses the "Inspection" value as an integer. For example, "1" shows the inspection popup,
    /// "0" does nothing, and "abc" throws a FormatException that is caught and logged.
    /// </summary>
    void CheckInspection(Dictionary<string, object> data)
    {
        if (!data.ContainsKey("Inspection")) {
            Debug.LogError("AProtocol : Inspection : ERROR : versionkey is empty ProtocolType = " + _protocolType.ToString());
        }
        else {
            string newVer = data["Inspection"].ToString();
            Debug.Log("AProtocol : Inspection : " + newVer);
            try {
                int inspectionType = int.Parse(newVer);
                if (inspectionType == 1) {
                    PopupNetworkError.ShowInspectionCheckErrorPopup();
                }
            }
            catch (Exception e) {
                Debug.Log(e.Message);
            }
        }
    }
}
