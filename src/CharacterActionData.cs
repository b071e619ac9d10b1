/*
 * Holds one fixed row of the CharacterAction table for a single CharacterType. The constructor
 * sets the values once and getters read them. The row carries three parallel sets of the same six
 * values, told apart by the suffixes 1, 2 and 3. DataManager.GetCharacterActionData finds a row by
 * passing a CharacterType, which matches because GetKey returns that same ID.
 */
using UnityEngine;

public class CharacterActionData : SingleKeyData 
{
	/// <summary>
	/// Lookup key for the row. Two rows with the same ID make SingleKeyDataManager.AddData throw
	/// when the table is parsed.
	/// </summary>
	private CharacterType _ID;
	/// <summary>
	/// First set: one int followed by five floats. Sets 2 and 3 below repeat this layout field for
	/// field.
	/// </summary>
	private int _Ctr1;
	private float _Gravity_U1;
	private float _Gravity_D1;
	private float _Force1;
	private float _High_Mark1;
	private float _Keep_High1;
	private int _Ctr2;
	private float _Gravity_U2;
	private float _Gravity_D2;
	private float _Force2;
	private float _High_Mark2;
	private float _Keep_High2;
	private int _Ctr3;
	private float _Gravity_U3;
	private float _Gravity_D3;
	private float _Force3;
	private float _High_Mark3;
	private float _Keep_High3;
	
	/// <summary>
	/// The arguments are positional and most are floats, so swapping two of them still compiles.
	/// Keep the argument order the same as the field order.
	/// </summary>
	public CharacterActionData(
		CharacterType ID, 
		int Ctr1, 
		float Gravity_U1, 
		float Gravity_D1, 
		float Force1, 
		float High_Mark1, 
		float Keep_High1, 
		int Ctr2, 
		float Gravity_U2, 
		float Gravity_D2, 
		float Force2, 
		float High_Mark2, 
		float Keep_High2, 
		int Ctr3, 
		float Gravity_U3, 
		float Gravity_D3, 
		float Force3, 
		float High_Mark3, 
		float Keep_High3)
	{
		_ID = ID;
		_Ctr1 = Ctr1;
		_Gravity_U1 = Gravity_U1;
		_Gravity_D1 = Gravity_D1;
		_Force1 = Force1;
		_High_Mark1 = High_Mark1;
		_Keep_High1 = Keep_High1;
		_Ctr2 = Ctr2;
		_Gravity_U2 = Gravity_U2;
		_Gravity_D2 = Gravity_D2;
		_Force2 = Force2;
		_High_Mark2 = High_Mark2;
		_Keep_High2 = Keep_High2;
		_Ctr3 = Ctr3;
		_Gravity_U3 = Gravity_U3;
		_Gravity_D3 = Gravity_D3;
		_Force3 = Force3;
		_High_Mark3 = High_Mark3;
		_Keep_High3 = Keep_High3;
	}
	
	public CharacterType ID
	{
		get
		{
			return _ID;
		}
	}
	
	public int Ctr1
	{
		get
		{
			return _Ctr1;
		}
	}
	
	public float Gravity_U1
	{
		get
		{
			return _Gravity_U1;
		}
	}
	
	public float Gravity_D1
	{
		get
		{
			return _Gravity_D1;
		}
	}
	
	public float Force1
	{
		get
		{
			return _Force1;
		}
	}
	
	public float High_Mark1
	{
		get
		{
			return _High_Mark1;
		}
	}
	
	public float Keep_High1
	{
		get
		{
			return _Keep_High1;
		}
	}
	
	public int Ctr2
	{
		get
		{
			return _Ctr2;
		}
	}
	
	public float Gravity_U2
	{
		get
		{
			return _Gravity_U2;
		}
	}
	
	public float Gravity_D2
	{
		get
		{
			return _Gravity_D2;
		}
	}
	
	public float Force2
	{
		get
		{
			return _Force2;
		}
	}
	
	public float High_Mark2
	{
		get
		{
			return _High_Mark2;
		}
	}
	
	public float Keep_High2
	{
		get
		{
			return _Keep_High2;
		}
	}
	
	public int Ctr3
	{
		get
		{
			return _Ctr3;
		}
	}
	
	public float Gravity_U3
	{
		get
		{
			return _Gravity_U3;
		}
	}
	
	public float Gravity_D3
	{
		get
		{
			return _Gravity_D3;
		}
	}
	
	public float Force3
	{
		get
		{
			return _Force3;
		}
	}
	
	public float High_Mark3
	{
		get
		{
			return _High_Mark3;
		}
	}
	
	public float Keep_High3
	{
		get
		{
			return _Keep_High3;
		}
	}
	
	/// <summary>
	/// Returns the ID boxed as a CharacterType. A lookup with a plain int of the same value would
	/// not match in the object-keyed dictionary, because a boxed enum never equals a boxed int.
	/// </summary>
	public override object GetKey ()
	{
		return _ID;
	}
}
