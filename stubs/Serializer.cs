// Stand-in for the maker's Obravel.Json library: only the members this code calls, handed on to
// System.Text.Json.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Obravel.Extentions.Attributes;

namespace Obravel.Json
{
    public static class Serializer
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Modify } }
        };

        public static string Serialize<T>(T value)
        {
            return JsonSerializer.Serialize(value, Options);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Options);
        }

        /// <summary>
        /// Leaves out properties marked [PropertySkip], and sets properties with a private setter.
        /// </summary>
        private static void Modify(JsonTypeInfo typeInfo)
        {
            for (int i = typeInfo.Properties.Count - 1; i >= 0; i--)
            {
                var property = typeInfo.Properties[i];
                var propertyInfo = property.AttributeProvider as PropertyInfo;
                if (propertyInfo == null)
                {
                    continue;
                }

                if (propertyInfo.IsDefined(typeof(PropertySkipAttribute), true))
                {
                    typeInfo.Properties.RemoveAt(i);
                }
                else if (property.Set == null && propertyInfo.SetMethod != null)
                {
                    property.Set = (obj, value) => propertyInfo.SetValue(obj, value);
                }
            }
        }
    }
}
