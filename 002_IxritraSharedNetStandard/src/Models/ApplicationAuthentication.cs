/*
 * Plain holder for a client's MAC address, edition and version string, with no checks on any of
 * them.
 */
using System.Net.NetworkInformation;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Shared.NetStandard.Models
{
    public class ApplicationAuthentication
    {
        public string MacAddress { get; set; }
        
        public ApplicationEditions Edition { get; set; }

        public string ApplicationVersionString { get; set; }
    }
}
