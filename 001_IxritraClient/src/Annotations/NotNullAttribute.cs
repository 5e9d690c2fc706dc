using System;

namespace Ixritra.Client.Annotations
{
    /// <summary>
    /// The marked element never holds null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
