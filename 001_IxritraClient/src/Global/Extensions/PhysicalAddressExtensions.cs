/*
 * Flags a network adapter's hardware address as virtual when its first three bytes match one of a
 * fixed list of prefixes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Ixritra.Client.Global.Extensions
{
    public static class PhysicalAddressExtensions
    {
        public static bool IsVirtualAdapter(this PhysicalAddress address)
        {
            // Only the first three bytes are compared, so the address must be at least three bytes
            // long.
            var bytes = address.GetAddressBytes();
            return VirtualAdapterPrefix.Any(x => x[0] == bytes[0] && x[1] == bytes[1] && x[2] == bytes[2]);
        }

        /// <summary>
        /// Each entry is a three-byte prefix, and adding one here extends the set of addresses
        /// treated as virtual.
        /// </summary>
        private static readonly List<byte[]> VirtualAdapterPrefix = new List<byte[]>
        {
            new byte[] {0x00,0x1C,0x14},
            new byte[] {0x00,0x0C,0x29},
            new byte[] {0x00,0x50,0x56},
            new byte[] {0x00,0x05,0x69},
            new byte[] {0x00,0x1C,0x42},
            new byte[] {0x00,0x03,0xFF},
            new byte[] {0x00,0x0F,0x4B},
            new byte[] {0x00,0x21,0xF6},
            new byte[] {0x00,0x13,0x07},
            new byte[] {0x00,0x13,0xBE},
            new byte[] {0x00,0x24,0x0B},
            new byte[] {0x00,0xA0,0xB1},
            new byte[] {0x00,0xE0,0xC8},
            new byte[] {0x54,0x52,0x00},
            new byte[] {0x00,0x16,0x3E},
            new byte[] {0x08,0x00,0x27}
        };
    }
}
