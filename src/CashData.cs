/*
 * Holds one row of the Cash table: a cash amount and its price. The amount is the row's lookup
 * key, so each amount must be unique.
 */
using UnityEngine;

public class CashData : SingleKeyData 
{
	private int _Cash;
	private int _Price;
	
	public CashData(int Cash, int Price)
	{
		_Cash = Cash;
		_Price = Price;
	}
	
	public int Cash
	{
		get
		{
			return _Cash;
		}
	}
	
	public int Price
	{
		get
		{
			return _Price;
		}
	}
	
	public override object GetKey ()
	{
		return _Cash;
	}
}
