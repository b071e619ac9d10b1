/*
 * Holds one int or float as decimal text in a StringBuilder, with the numeric type fixed at
 * construction. Every getter, setter and Add first checks that the requested type matches that
 * type; on mismatch it logs an error and returns 0 or changes nothing. Add parses the stored text,
 * adds and writes back, so on an int-typed instance Set(5) then Add(3) stores "8".
 */
using UnityEngine;
using System.Text;

public class StringNumber
{
	bool init;
	
	System.Type _type;	
	
	StringBuilder number = new StringBuilder(2048);
	
	/// <summary>
	/// Private so every instance gets a type and goes through Init and Reset.
	/// </summary>
	private StringNumber()
	{
	} 
	
	public StringNumber ( System.Type __type )
	{
		_type = __type;
		
		Init();
		
		Reset();
	}
	
	public void Init()
	{
		if( init )
		{
			return;
		}
		
		init = true;
	}
	
	public float GetFloat()
	{
		if( init == false )
		{
			Debug.LogError("init error");
			return 0;
		}
		
		if( check(typeof(float)) == false )
		{
			Debug.LogError("type error");
			return 0;
		}
		
		return float.Parse(number.ToString());
	}
	
	public int GetInt()
	{
		if( init == false )
		{
			Debug.LogError("init error");
			return 0;
		}
		
		if( check(typeof(int)) == false )
		{
			Debug.LogError("type error");
			return 0;
		}
		return int.Parse(number.ToString());
	}
	
	public void Set( int _numb )
	{
		if( init == false )
		{
			Debug.LogError("init error");
			return;
		}
		
		// 호출부에서 몬가 실수하였음 
		if( check(_numb.GetType()) == false )
		{
			Debug.LogError("type error");
			return;
		}
		// Clears before appending so the text holds only the new value.
		number.Remove( 0 , number.Length );
		
		number.Append( _numb );
	}
	
	public void Set( float _numb )
	{
		if( init == false )
		{
			Debug.LogError("init error");
			return;
		}
		
		// 호출부에서 몬가 실수하였음 
		if( check(_numb.GetType()) == false )
		{
			Debug.LogError("type errodefinedefiner");
			return;
		}
		number.Remove( 0 , number.Length );
		
		number.Append( _numb );
	}
	
	public void Add( int _numb )
	{
		if( init == false )
		{
			Debug.LogError("init error");
			return;
		}
		
		if( check(_numb.GetType()) == false )
		{
			Debug.LogError("type error");
			return;
		}
		
		int number = GetInt() + _numb;
		
		Set( number );
	}
	
	public void Add( float _numb )
	{
		if( init == false )
		{
			Debug.LogError("init error");
			return;
		}
		
		if( check(_numb.GetType()) == false )
		{
			Debug.LogError("type error");
			return;
		}
		
		float number = GetFloat() + _numb;
		
		Set( number );
	}
	
	/// <summary>
	/// For any type other than int or float the text stays empty, and every accessor fails its type
	/// check.
	/// </summary>
	public void Reset()
	{
		if( check(typeof(int)) == true )
		{
			Set(0);
		}
		else if( check(typeof(float)) == true )
		{
			Set(0.0f);
		}
	}
	
	bool check( System.Type __type )
	{
		return __type == _type;
	}
}
