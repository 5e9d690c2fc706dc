/*
 * Four Base64 strings: an encrypted id and encrypted data, plus an AES key and IV in RSA-encrypted
 * form.
 */
namespace Ixritra.Shared.NetStandard.Models
{
    public class EncryptedRequest
    {
        public string Base64AesEncryptedId { get; set; }

        public string Base64RsaEncryptedAesKey { get; set; }

        public string Base64RsaEncryptedAesIv { get; set; }

        public string Base64AesEncryptedData { get; set; }
    }
}
