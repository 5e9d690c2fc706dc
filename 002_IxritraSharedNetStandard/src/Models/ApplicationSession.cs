/*
 * Session record holding user and device ids, whose constructor stamps the creation time from the
 * local clock and sets the expiry.
 */
using System;

namespace Ixritra.Shared.NetStandard.Models
{
    public class ApplicationSession
    {
        public string UserId { get; set; }

        public string DeviceId { get; set; }

        public DateTime GeneratedTime { get; set; }

        public DateTime ExpiredTime { get; set; }

        public ApplicationSession()
        {
            GeneratedTime = DateTime.Now;
            // Expiry is midnight one month after the creation date; for example, day 15 at 14:30
            // expires on day 15 of the next month at 00:00.
            ExpiredTime = GeneratedTime.Date.AddMonths(1);
        }
    }
}
