using System;

namespace Ixritra.Shared.Resources
{
    /// <summary>
    /// Caption of an enum field: the resource type its caption belongs to and the name it is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DisplayAttribute : Attribute
    {
        public DisplayAttribute(Type resourceType, string name)
        {
            ResourceType = resourceType;
            Name = name;
        }

        public Type ResourceType { get; }

        public string Name { get; }
    }
}
