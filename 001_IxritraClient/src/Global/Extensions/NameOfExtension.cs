/*
 * Markup extension that returns a member name as a string. At XAML load it checks that the given
 * Type has a property or field with that name, so a renamed member fails at load time instead of
 * silently.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;

namespace Ixritra.Client.Global.Extensions
{
    [ContentProperty("Member")]
    public class NameOfExtension : MarkupExtension
    {
        public Type Type { get; set; }

        public string Member { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");

            // 检查属性值是否存在，类型是否符合要求
            if (Type == null || string.IsNullOrEmpty(Member) || Member.Contains("."))
                throw new ArgumentException("Syntax for x:NameOf is Type={x:Type [className]} Member=[propertyName]");

            // 类型反射，检查 Member 是否存在
            var prop = Type.GetRuntimeProperties().FirstOrDefault(pi => pi.Name == Member);
            // Runtime properties and fields are both searched, and a match on either passes.
            // Dotted member paths were already rejected above.
            var field = Type.GetRuntimeFields().FirstOrDefault(fi => fi.Name == Member);

            if (prop == null && field == null)
                throw new ArgumentException($"No property or field found for {Member} in {Type}");

            return Member;
        }
    }
}
