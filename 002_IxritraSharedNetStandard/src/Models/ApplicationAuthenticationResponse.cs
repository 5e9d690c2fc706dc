/*
 * Two strings: a random id and an encoded list of available modules.
 */
namespace Ixritra.Shared.NetStandard.Models
{
    public class ApplicationAuthenticationResponse
    {
        public string RandomId { get; set; }

        public string Base64AesEncryptedAvailableModules { get; set; }
    }
}
