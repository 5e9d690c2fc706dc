/*
 * Login data: user id, phone number, captcha, device id, and a flag marking client logins.
 */
namespace Ixritra.Shared.NetStandard.Models
{
    public class LoginInfomation
    {
        public string UserId { get; set; }

        public string PhoneNumber { get; set; }

        public string Captcha { get; set; }

        public string DeviceId { get; set; }

        public bool IsClient { get; set; }
    }
}
