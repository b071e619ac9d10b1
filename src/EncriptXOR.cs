/*
 * Scrambles an int by splitting it into four big-endian bytes and XORing each byte with the
 * matching byte of extable, and unscrambles it the same way. Because XOR undoes itself,
 * xorToINT(intToXOR(x)) returns x for any table. Both paths share the four-byte _changeBuf, so its
 * contents only hold until the next call.
 */
using UnityEngine;

public class EncriptXOR
{
	byte[] extable;
	
	byte[] _changeBuf = new byte[4];
	
	string value_data = "aboweifjoeiwbno20re0gfmngp-03ikpgkm039jf029j-g's;k'230ri[230ir'3lm[s0if'3lmr[0ikdfsl,";
	
	public EncriptXOR()
	{
		// key placeholder
		extable = new byte[]{0,0,0,0};
	}
	
	protected int intToXOR(int _value)
	{
		IntToByte(_value , _changeBuf);
		
		return ByteToIntNon(_changeBuf);
	}
	
	protected int xorToINT(int _value)
	{
		IntToByteNon(_value , _changeBuf);
		
		return ByteToInt(_changeBuf);
	}
	
	void IntToByte(int num , byte[] value)
	{
		value[0] = (byte)((num >> 24) ^ extable[0]);
		value[1] = (byte)((num >> 16) ^ extable[1]);
		value[2] = (byte)((num >> 8) ^ extable[2]);
		value[3] = (byte)((num) ^ extable[3]);
	}
	
	/// <summary>
	/// Reassembles the bytes big-endian; shifting value[0] by 24 restores the sign bit, so bytes FF
	/// FF FF FF give -1.
	/// </summary>
	int ByteToIntNon(byte[] value)
	{
		int temp1 = 0;
		
		temp1 = ((value[0] & 0xff) << 24)
			|  ((value[1] & 0xff) << 16)
			|   ((value[2] & 0xff) << 8)
			|   ((value[3] & 0xff));
		
		return temp1;
	} 

	void IntToByteNon(int num , byte[] value)
	{
		value[0] = (byte)((num >> 24));
		value[1] = (byte)((num >> 16));
		value[2] = (byte)((num >> 8));
		value[3] = (byte)((num));
	}
	
	int ByteToInt(byte[] value)
	{
		int temp1 = 0;
		
		temp1 = (((value[0] & 0xff) ^ extable[0]) << 24)
			|  (((value[1] & 0xff) ^ extable[1]) << 16)
			|   (((value[2] & 0xff) ^ extable[2]) << 8)
			|   (((value[3] & 0xff)) ^ extable[3]);
		
		return temp1;
	} 
	
	bool checkMemory()
	{
		return value_data == "aboweifjoeiwbno20re0gfmngp-03ikpgkm039jf029j-g's;k'230ri[230ir'3lm[s0if'3lmr[0ikdfsl,";
	}
}
