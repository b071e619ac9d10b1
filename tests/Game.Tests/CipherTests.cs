/*
 * Checks that CipherSystem, used through AbstractCipher, restores non-ASCII JSON encrypted under
 * one key, and throws a CryptographicException when a different key decrypts it.
 */
using System;
using System.Security.Cryptography;
using Xunit;

public class CipherTests
{
    const string Key = "0123456789abcdef0123456789abcdef";

    [Fact]
    public void EncryptedRequestDecryptsBackWithTheSameKey()
    {
        AbstractCipher cipher = new CipherSystem();
        string sealedText = cipher.Encrypt("{\"wid\":\"12\",\"nick\":\"러너\"}", Key);

        // Ensures the encrypted result is not simply the plain input.
        Assert.NotEqual("{\"wid\":\"12\",\"nick\":\"러너\"}", sealedText);
        Assert.Equal("{\"wid\":\"12\",\"nick\":\"러너\"}", cipher.Decrypt(sealedText, Key));
    }

    [Fact]
    public void AnotherKeyDoesNotOpenIt()
    {
        AbstractCipher cipher = new CipherSystem();
        string sealedText = cipher.Encrypt("payload", Key);

        // ThrowsAny also accepts subclasses of CryptographicException.
        Assert.ThrowsAny<CryptographicException>(() => cipher.Decrypt(sealedText, "fedcba9876543210fedcba9876543210"));
    }
}
