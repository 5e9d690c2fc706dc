/*
 * Entity model for one application usage record, mapped to the ApplicationUsages table, holding
 * machine identity (MAC, IP, device id), OS details, edition, version strings and start and end
 * times, and implementing IApplicationUsage.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using Ixritra.Shared.NetStandard.Enumerations;
using Ixritra.Shared.NetStandard.Interfaces;

namespace Ixritra.Client.Global.Models
{
    [Table("ApplicationUsages")]
    [Obfuscation]
    public class ApplicationUsage : IApplicationUsage
    {
        [Required]
        public int Id { get; set; }
        [Required]
        public string MacAddress { get; set; }
        [Required]
        public string IpAddress { get; set; }
        /// <summary>
        /// IpLocation and ServicePack carry no Required attribute, so validation accepts them as
        /// null, unlike the other properties.
        /// </summary>
        public string IpLocation { get; set; }
        [Required]
        public bool Is64BitOs { get; set; }
        [Required]
        public DateTime StartTime { get; set; }
        [Required]
        public DateTime EndTime { get; set; }
        [Required]
        public string OsVersionString { get; set; }
        [Required]
        public string ApplicationVersionString { get; set; }
        [Required]
        public string DeviceId { get; set; }
        [Required]
        public ApplicationEditions ApplicationEdition { get; set; }
        public string ServicePack { get; set; }
    }
}
