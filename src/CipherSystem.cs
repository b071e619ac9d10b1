/*
 * Encrypts and decrypts strings with Rijndael in CBC mode with PKCS7 padding and a 128-bit block.
 * The key is the UTF-8 bytes of the key string, and both methods build the same fresh 16-byte IV
 * array. Encrypt turns a UTF-8 payload into Base64 ciphertext and Decrypt reverses it, so both
 * ends must use the same key string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class CipherSystem : AbstractCipher
{
    /**
    * 패킷을 보내기 전에 이 메서드를 통해 데이터를 암호화 한다.
    */
    public override string Encrypt(string payload, string key)
    {
        RijndaelManaged myRijndael = new RijndaelManaged();

        myRijndael.Mode = CipherMode.CBC;
        myRijndael.Padding = PaddingMode.PKCS7;
        myRijndael.KeySize = 256;
        myRijndael.BlockSize = 128;

        // Assigning Key resets KeySize to the key's byte length, so the key string must encode to
        // a length Rijndael accepts, such as 32 UTF-8 bytes; any other length makes this setter
        // throw.
        myRijndael.Key = System.Text.Encoding.UTF8.GetBytes(key);
        myRijndael.IV = new byte[16];

        ICryptoTransform encryptor = myRijndael.CreateEncryptor(myRijndael.Key, myRijndael.IV);

        byte[] encrypted = null;
        using (MemoryStream msEncrypt = new MemoryStream())
        {
            using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
            {
                byte[] payloadByte = System.Text.Encoding.UTF8.GetBytes(payload);
                csEncrypt.Write(payloadByte, 0, payloadByte.Length);
            }
            // ToArray is read only after the CryptoStream is disposed, because disposing writes
            // the final padded block; a 5-byte payload gives 16 bytes of ciphertext and 24 Base64
            // characters.
            encrypted = msEncrypt.ToArray();
        }
        string base64Str = Convert.ToBase64String(encrypted);

        return base64Str;
    }



    /**
    * 패킷을 받은 후 데이터를 읽기 전에 이 메서드를 통해 데이터를 복호화 한다.
    */
    public override string Decrypt(string ciphertext, string key)
    {
        RijndaelManaged myRijndael = new RijndaelManaged();

        myRijndael.Mode = CipherMode.CBC;
        myRijndael.Padding = PaddingMode.PKCS7;
        myRijndael.KeySize = 256;
        myRijndael.BlockSize = 128;


        myRijndael.Key = System.Text.Encoding.UTF8.GetBytes(key);
        myRijndael.IV = new byte[16];

        ICryptoTransform decryptor = myRijndael.CreateDecryptor();

        byte[] decrypted = null;
        using (MemoryStream msEncrypt = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(msEncrypt, decryptor, CryptoStreamMode.Write))
            {
                byte[] ciphertextByte = Convert.FromBase64String(ciphertext);
                cs.Write(ciphertextByte, 0, ciphertextByte.Length);
            }
            // Disposing the CryptoStream above flushes the last block and strips the PKCS7
            // padding, so this array holds only the plaintext bytes.
            decrypted = msEncrypt.ToArray();
        }

        string ret = new string(System.Text.Encoding.UTF8.GetChars(decrypted, 0, decrypted.Length));
        return ret;
    }
}
