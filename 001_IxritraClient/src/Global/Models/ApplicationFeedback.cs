/*
 * Feedback record implementing IApplicationFeedback. The constructor stamps Time with the local
 * clock; Id, Description, Contact and Time are marked Required, while LogFilename may stay null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Ixritra.Shared.NetStandard.Interfaces;

namespace Ixritra.Client.Global.Models
{
    [Obfuscation]
    public class ApplicationFeedback : IApplicationFeedback
    {
        public ApplicationFeedback()
        {
            Time = DateTime.Now;
        }

        [Required]
        public int Id { get; set; }
        [Required]
        public string Description { get; set; }
        [Required]
        public string Contact { get; set; }
        public string LogFilename { get; set; }
        [Required]
        public DateTime Time { get; set; }
    }
}
