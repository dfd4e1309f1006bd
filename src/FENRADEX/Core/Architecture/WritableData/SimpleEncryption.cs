/*
 * Encrypts and decrypts byte arrays with Rijndael, either with a given key and IV or with a key
 * and IV derived from a password. In each case a CryptoStream writes into a MemoryStream. The
 * password overloads take 32 key bytes and then 16 IV bytes from one PasswordDeriveBytes instance
 * with a fixed salt, so the same password gives the same key and IV on both sides.
 */
using System.IO;
using System.Security.Cryptography;

namespace FENRADEX.Core.Architecture.WritableData
{
    public static class SimpleEncryption
    {
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            // Rijndael.Create uses a 128-bit block with CBC mode and PKCS7 padding by default, so
            // the IV must be 16 bytes; a 32-byte key gives a 256-bit key.
            Rijndael alg = Rijndael.Create();

            alg.Key = Key;
            alg.IV = IV;

            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream writes the final padded block into ms, so ToArray has to
            // come after Close.
            cs.Close();

            return ms.ToArray();
        }

        public static byte[] Encrypt(byte[] clearData, string Password)
        {
            byte[] salt = { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

            // Key bytes are taken before IV bytes from the same generator, and Decrypt must take
            // them in the same order to get matching values.
            return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;

            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            // Close removes the padding and can throw a CryptographicException when the padding
            // does not check out, for example with a wrong key.
            cs.Close();

            return ms.ToArray();
        }

        public static byte[] Decrypt(byte[] cipherData, string Password)
        {
            byte[] salt = { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

            return Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));
        }
    }
}
