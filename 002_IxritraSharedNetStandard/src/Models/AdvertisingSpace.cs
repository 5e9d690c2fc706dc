/*
 * Plain holder for an advert's header, image URL and link URL.
 */
namespace Ixritra.Shared.NetStandard.Models
{
    public class AdvertisingSpace
    {
        public string Header { get; set; }

        public string ImageUrl { get; set; }

        public string Url { get; set; }
    }
}
