/*
 * Member-less attribute that may be placed only on methods.
 */
using System;

namespace Ixritra.Client.Annotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PureAttribute : Attribute
    { }
}
