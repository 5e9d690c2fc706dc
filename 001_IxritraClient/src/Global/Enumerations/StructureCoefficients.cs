/*
 * Five structure coefficient choices valued 1 to 5, without Display names; 0 is not a defined
 * member.
 */
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum StructureCoefficients
    {
        StructureCoefficient1 = 1,

        StructureCoefficient2 = 2,

        StructureCoefficient3 = 3,

        StructureCoefficient4 = 4,

        StructureCoefficient5 = 5,
    }
}
