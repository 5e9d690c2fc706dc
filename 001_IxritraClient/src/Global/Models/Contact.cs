/*
 * Model of a contact entry with name, phone number, type and an optional message, implementing
 * IContact.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Ixritra.Shared.NetStandard.Enumerations;
using Ixritra.Shared.NetStandard.Interfaces;

namespace Ixritra.Client.Global.Models
{
    [Obfuscation]
    public class Contact : IContact
    {
        public Contact()
        {
            // New instances are stamped with the local clock, so Time is filled even if the caller
            // never sets it.
            Time = DateTime.Now;
        }

        [Required]
        public int Id { get; set; }
        [Required]
        public DateTime Time { get; set; }
        [Required]
        public string Name { get; set; }
        [Required]
        public string PhoneNumber { get; set; }
        [Required]
        public ContactType Type { get; set; }
        public string Message { get; set; }
    }
}
