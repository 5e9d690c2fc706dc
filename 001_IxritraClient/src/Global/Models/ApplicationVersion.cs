/*
 * Describes one released application version as a row of the ApplicationVersions table, with a
 * computed, unstored size label for display.
 */
using Ixritra.Shared.NetStandard.Enumerations;
using Ixritra.Shared.NetStandard.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;

namespace Ixritra.Client.Global.Models
{
    [Table("ApplicationVersions")]
    [Obfuscation]
    public class ApplicationVersion : IApplicationVersion, IEntity
    {
        [Required]
        public int Id { get; set; }
        [Required]
        public ApplicationEditions Edition { get; set; }
        [Required]
        public string VersionString { get; set; }
        [Required]
        public DateTime ReleaseDate { get; set; }
        [Required]
        public int Bytes { get; set; }
        public string ChangeLog { get; set; }
        [Required]
        public string DownloadLink { get; set; }

        /// <summary>
        /// Computed from Bytes and not stored as a column; the 1024.0 literals force floating-point
        /// division, so 1572864 bytes gives 1.5 and formats as "1.50 MB".
        /// </summary>
        [NotMapped]
        public string SizeInMB { get => $"{(Bytes / 1024.0 / 1024.0):F2} MB"; }

    }
}
