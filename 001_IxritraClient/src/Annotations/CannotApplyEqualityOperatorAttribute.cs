/*
 * Member-less attribute that may be placed on classes, structs and interfaces.
 */
using System;

namespace Ixritra.Client.Annotations
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute
    { }
}
