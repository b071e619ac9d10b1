using System.Security.Cryptography;

/// <summary>
/// Decrypt must undo Encrypt when both are given the same key.
/// </summary>
public abstract class AbstractCipher
{
	/**
	* 패킷을 보내기 전에 이 메서드를 통해 데이터를 암호화 한다.
	*/
	public abstract string Encrypt(string payload, string key);

	/**
	* 패킷을 받은 후 데이터를 읽기 전에 이 메서드를 통해 데이터를 복호화 한다.
	*/
	public abstract string Decrypt(string ciphertext, string key);
}
