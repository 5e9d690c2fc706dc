/*
 * Declares three attributes that store metadata in read-only properties: a converter type with an
 * optional converter parameter, an integer precision, and a numeric range whose two bounds each
 * carry a flag saying whether the bound itself is allowed. Each constructor only copies its
 * arguments; nothing in this file reads them back.
 */
using Ixritra.Client.Annotations;
using System;

namespace Ixritra.Client.Global.Attributes
{
    /// <summary>
    /// Only this attribute restricts its targets to properties. The other two carry no
    /// AttributeUsage, so the default usage applies: any target, once per element.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueConverterAttribute : Attribute
    {
        public ValueConverterAttribute(Type converterType, object converterParameter = null)
        {
            ConverterType = converterType;
            ConverterParameter = converterParameter;
        }

        public Type ConverterType { get; }

        public object ConverterParameter { get; }
    }

    public class ValuePrecisionAttribute : Attribute
    {
        public ValuePrecisionAttribute(int precision)
        {
            Precision = precision;
        }

        public int Precision { get; }
    }

    public class ValueRangeAttribute : Attribute
    {
        /// <summary>
        /// The two flags let either bound be exclusive on its own, for example (0, 1, false, true)
        /// for a range open at 0 and closed at 1; both default to inclusive.
        /// </summary>
        public ValueRangeAttribute(double minimum, double maximum, bool canBeEqualToMinimum = true, bool canBeEqualToMaximum = true)
        {
            Minimum = minimum;
            Maximum = maximum;
            CanBeEqualToMinimum = canBeEqualToMinimum;
            CanBeEqualToMaximum = canBeEqualToMaximum;
        }

        public double Minimum { get; }

        public double Maximum { get; }

        public bool CanBeEqualToMinimum { get; }

        public bool CanBeEqualToMaximum { get; }
    }
}
