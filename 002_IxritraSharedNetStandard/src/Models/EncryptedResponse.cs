/*
 * Response pair of a plain id and a Base64 AES-encrypted data string.
 */
namespace Ixritra.Shared.NetStandard.Models
{
    public class EncryptedResponse
    {
        public string Id { get; set; }

        public string Base64AesEncryptedData { get; set; }
    }
}
