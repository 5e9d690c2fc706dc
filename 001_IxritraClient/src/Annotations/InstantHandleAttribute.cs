/*
 * Member-less attribute that may be placed only on parameters.
 */
using System;

namespace Ixritra.Client.Annotations
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InstantHandleAttribute : Attribute
    { }
}
