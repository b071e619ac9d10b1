/*
 * Plain record of three flags and a name, set through the four-argument constructor or the
 * read-write properties. The parameterless constructor leaves the flags false and the name empty.
 */
using UnityEngine;

public class GiftUnitInfo
{
	private bool _isMe = false;
	private bool _isGive = false;
	private bool _isWish = false;
	private string _name = string.Empty;

	public GiftUnitInfo()
	{ }

	public GiftUnitInfo( bool isMe, bool isGive, bool isWish, string name )
	{
		_isMe		= isMe;
		_isGive		= isGive;
		_isWish	= isWish;
		_name		= name;
	}

	#region Properties
	
	public bool IsMe
	{
		set { _isMe = value; }
		get { return _isMe; }
	}

	public bool IsGive
	{
		set { _isGive = value; }
		get { return _isGive; }
	}

	public bool IsWish
	{ 
		set { _isWish = value; }
		get { return _isWish; }
	}

	public string Name
	{
		set { _name = value; }
		get { return _name; }
	}
	
	#endregion
}
