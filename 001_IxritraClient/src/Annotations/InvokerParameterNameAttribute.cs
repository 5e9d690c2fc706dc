/*
 * Marker attribute allowed only on parameters and carrying no data.
 */
using System;

namespace Ixritra.Client.Annotations
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute
    { }
}
