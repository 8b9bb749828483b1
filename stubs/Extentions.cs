// Stand-in for the maker's Obravel.Extentions library: only the members this code calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace Obravel.Extentions
{
    /// <summary>
    /// A public instance property together with its attribute of type TAttribute.
    /// </summary>
    public class CachedProperty<TAttribute> where TAttribute : Attribute
    {
        public CachedProperty(PropertyInfo propertyInfo, TAttribute attribute)
        {
            PropertyInfo = propertyInfo;
            AttributeT = attribute;
        }

        public PropertyInfo PropertyInfo { get; private set; }

        public TAttribute AttributeT { get; private set; }

        public object GetValue(object obj)
        {
            return PropertyInfo.GetValue(obj);
        }

        /// <summary>
        /// Private setters are called too. For a struct, obj must be the boxed copy to change.
        /// </summary>
        public void SetValue(object obj, object value)
        {
            PropertyInfo.SetValue(obj, value);
        }
    }

    public static class TypeExtentions
    {
        private static readonly ConcurrentDictionary<Tuple<Type, Type>, object> Cache = new ConcurrentDictionary<Tuple<Type, Type>, object>();

        /// <summary>
        /// The public instance properties of type that carry TAttribute, looked up once per type.
        /// </summary>
        public static List<CachedProperty<TAttribute>> GetCachedProperties<TAttribute>(this Type type) where TAttribute : Attribute
        {
            return (List<CachedProperty<TAttribute>>)Cache.GetOrAdd(Tuple.Create(type, typeof(TAttribute)), key =>
            {
                var list = new List<CachedProperty<TAttribute>>();
                foreach (var propertyInfo in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var attribute = propertyInfo.GetCustomAttribute<TAttribute>(true);
                    if (attribute != null)
                    {
                        list.Add(new CachedProperty<TAttribute>(propertyInfo, attribute));
                    }
                }
                return list;
            });
        }
    }

    public static class StringExtentions
    {
        /// <summary>
        /// Reads an enum member by name or by number; other text throws.
        /// </summary>
        public static T ParseToEnum<T>(this string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}

namespace Obravel.Extentions.Attributes
{
    /// <summary>
    /// Marks a property that Obravel.Json.Serializer leaves out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertySkipAttribute : Attribute
    {
    }
}
