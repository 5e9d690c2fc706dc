/*
 * Wraps AES encryption of strings and RSA encryption of byte arrays using the .NET crypto service
 * providers. The caller supplies and keeps all keys and IVs, and AesDecrypt needs the same key and
 * IV that AesEncrypt was given.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Ixritra.Client.DataProviders
{
    public static class CryptoProvider
    {
        #region Methods

        /// <summary> AES加密 </summary>
        public static byte[] AesEncrypt(string plainText, byte[] key, byte[] iv)
        {
            // An empty string or empty array is rejected with ArgumentNullException, just as null
            // is.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException(nameof(plainText));
            if (key == null || key.Length <= 0)
                throw new ArgumentNullException(nameof(key));
            if (iv == null || iv.Length <= 0)
                throw new ArgumentNullException(nameof(iv));
            byte[] encrypted;

            using (var aesAlg = new AesCryptoServiceProvider())
            {
                aesAlg.Key = key;
                aesAlg.IV = iv;
                var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (var msEncrypt = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // The text is written through StreamWriter's default UTF-8 encoding.
                        // Disposing the writer closes the CryptoStream, which writes the final
                        // padded block, so the ToArray below sees the complete ciphertext.
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }

                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            return encrypted;
        }

        /// <summary> AES解密 </summary>
        public static string AesDecrypt(byte[] cipherText, byte[] key, byte[] iv)
        {
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException(nameof(cipherText));
            if (key == null || key.Length <= 0)
                throw new ArgumentNullException(nameof(key));
            if (iv == null || iv.Length <= 0)
                throw new ArgumentNullException(nameof(iv));

            string plaintext;

            using (var aesAlg = new AesCryptoServiceProvider())
            {
                aesAlg.Key = key;
                aesAlg.IV = iv;
                var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (var msDecrypt = new MemoryStream(cipherText))
                {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // StreamReader decodes as UTF-8 by default, matching the writer in
                        // AesEncrypt. A wrong key or IV, or truncated input, can surface here as a
                        // CryptographicException when the padding is removed.
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plaintext;
        }

        /// <summary> RSA加密 </summary>
        /// <param name="parameters">加密参数</param>
        /// <param name="dataToEncrypt">要加密的数据</param>
        public static byte[] RsaEncrypt(string parameters, byte[] dataToEncrypt)
        {
            using (var rsaCryptoServiceProvider = new RSACryptoServiceProvider())
            {
                // parameters must be an RSA key in the XML format that FromXmlString accepts; only
                // the public part is needed to encrypt.
                rsaCryptoServiceProvider.FromXmlString(parameters);
                // false selects PKCS#1 v1.5 padding rather than OAEP. This limits dataToEncrypt to
                // the key size in bytes minus 11, and longer input throws CryptographicException.
                return rsaCryptoServiceProvider.Encrypt(dataToEncrypt, false);
            }
        }

        #endregion
    }
}
