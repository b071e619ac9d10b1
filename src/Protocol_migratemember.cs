/*
 * Sends two kid values together with device details copied from a DeviceInfo, under short keys:
 * "m" maker, "d" design, "o" OS, "c" communication, "r" resolutions. The fixed "pf" value "dv" is
 * added as well. ParseData reads ErrorCode and Wid from the reply and hands the object to the
 * completion delegate.
 */
using System;
using System.Collections.Generic;

public class Protocol_migratemember : AProtocol
{
	private string _kid;
	private string _kid2;
	private string _manufacturer;
	private string _model;
	private string _deviceOS;
	private string _carrier;
	private string _resolution;
	private string _recommendVer;
	private string _coercionVer;

	public Protocol_migratemember(string kid, string kid2, DeviceInfo device, DelegateProtocol completion, NetworkManager manager) : base(ProtocolType.migratemember, manager.GetProtocolURL(ProtocolType.migratemember), completion)
	{
		// Starts at -1 so a handler that inspects the object before a parse sees no success value.
		ErrorCode = -1;
		_kid = kid;
		_kid2 = kid2;
		_manufacturer = device.Maker;
		_model = device.Design;
		_deviceOS = device.OS;
		_carrier = device.Communication;
		_resolution = device.Resolutions;
	}

	public int Wid { get; private set; }
	public int ErrorCode { get; private set; }

	protected override void BuildData(Dictionary<string, object> data, ref string addParam)
	{
		data.Add("kid", _kid);
		data.Add("kid2", _kid2);
		data.Add("m", _manufacturer);
		data.Add("d", _model);
		data.Add("o", _deviceOS);
		data.Add("c", _carrier);
		data.Add("r", _resolution);
		data.Add("pf", "dv");
	}

	protected override void ParseData(Dictionary<string, object> data)
	{
		ErrorCode = Convert.ToInt32(data["ErrorCode"]);
		// Both keys are read without checks, so a reply without Wid throws before the delegate is
		// invoked.
		Wid = Convert.ToInt32(data["Wid"]);

		_onReceiveDelegate(this);
	}
}
