/*
 * Holds an enum value together with a name string for it.
 */
using System;
using System.Reflection;

namespace Ixritra.Client.Global.Models
{
    [Obfuscation]
    public class EnumValueNamePair
    {
        public string Name { get; set; }
        public Enum Value { get; set; }
    }
}
