/*
 * Holds a serial string plus an update request and an update file, all as strings.
 */
namespace Ixritra.Shared.NetStandard.Models
{
    public class DonglePacket
    {
        public string Sn { get; set; }

        public string UpdateRequest { get; set; }

        public string UpdateFile { get; set; }
    }
}
