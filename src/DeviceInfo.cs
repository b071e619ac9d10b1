/// <summary>
/// Holds five descriptive device strings behind plain get/set properties; each field starts with a
/// fixed default that stays until a caller overwrites it, and the setters accept any value, null
/// included, without checks.
/// </summary>
public class DeviceInfo
{
	private string m_strMaker = "apple";
	private string m_strDesign = "iphone 3gs";
	private string m_strOS = "iOS";
	private string m_strCommunication = "ktf";
	private string m_strResolutions = "800*480";

	public DeviceInfo()
	{
	}

	public string Maker
	{
		set
		{
			m_strMaker = value;
		}
		get
		{
			return m_strMaker;
		}
	}

	public string Design
	{
		set
		{
			m_strDesign = value;
		}
		get
		{
			return m_strDesign;
		}
	}

	public string OS
	{
		set
		{
			m_strOS = value;
		}
		get
		{
			return m_strOS;
		}
	}

	public string Communication
	{
		set
		{
			m_strCommunication = value;
		}
		get
		{
			return m_strCommunication;
		}
	}

	public string Resolutions
	{
		set
		{
			m_strResolutions = value;
		}
		get
		{
			return m_strResolutions;
		}
	}
}
