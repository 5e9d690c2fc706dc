/*
 * Attribute usable on any target that records one flag, Required, set through its constructor; the
 * parameterless constructor sets it to true.
 */
using System;

namespace Ixritra.Client.Annotations
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        public LocalizationRequiredAttribute()
            : this(true)
        { }

        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        public bool Required { get; private set; }
    }
}
