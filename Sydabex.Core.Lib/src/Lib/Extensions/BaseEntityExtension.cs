using System;
using Sydabex.Core.Entity;
using System.Reflection;
using System.Collections.Generic;


namespace Sydabex.Core.Lib.Extensions
{
    public static class BaseEntityExtension
    {
        /// <summary>
        /// Shallow copy. Object and collection values are shared with the source, not duplicated. A
        /// null source returns null.
        /// </summary>
        public static T CloneProperties<T>(this T source, bool excludeNavigationProperties = true)
            where T : BaseEntity<int>
        {
            if (source == null)
            {
                return null;
            }

            var type = typeof(T);

            // T needs a public parameterless constructor, or Activator throws.
            var target = (T)Activator.CreateInstance(typeof(T));

            // Properties come from typeof(T), so for a subclass instance only the properties
            // declared on T and its bases are copied.
            foreach (var item in type.GetProperties(excludeNavigationProperties))
            {
                // Every listed property needs a public setter, or SetValue throws.
                type.GetProperty(item.Name).SetValue(target, item.GetValue(source, null), null);
            }

            return target;
        }

        private static IEnumerable<PropertyInfo> GetProperties(this Type type, bool excludeVirtualProperties)
        {
            if (excludeVirtualProperties)
            {
                var needSetProperties = new List<PropertyInfo>();
                foreach (var item in type.GetProperties())
                {
                    // A getter that is virtual and not final counts as a navigation property.
                    // Interface implementations such as UpdatedOnUtc compile as virtual final, so
                    // they are still copied.
                    if (!item.GetMethod.IsVirtual || item.GetMethod.IsFinal)
                    {
                        needSetProperties.Add(item);
                    }
                }
                return needSetProperties;
            }
            else
            {
                return type.GetProperties();
            }
        }
    }
}
