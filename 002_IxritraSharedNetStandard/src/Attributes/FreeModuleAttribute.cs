/*
 * Marker attribute, allowed only on fields, that ModuleNamesHelper.IsFree looks for.
 */
using System;

namespace Ixritra.Shared.NetStandard.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FreeModuleAttribute : Attribute
    {
    }
}
