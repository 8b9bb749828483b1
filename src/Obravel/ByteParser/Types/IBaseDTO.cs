namespace Obravel.ByteParser.Types
{
    using System.Runtime.Serialization;
    using Obravel.ByteParser.DataTypes;
    using Obravel.Extentions;

    /// <summary>
    /// Marks a data class or struct whose [DataMember] properties IBaseDTODataType and
    /// IBaseDTOValueDataType write.
    /// </summary>
    public interface IBaseDTO
    {
    }

    public static class IBaseDTOExt
    {
        /// <summary>
        /// Equal when every [DataMember] property is unchanged by its own data type.
        /// </summary>
        public static bool IBaseDTOEquals(this IBaseDTO obj, IBaseDTO other)
        {
            if (obj == null || other == null)
            {
                return ReferenceEquals(obj, other);
            }

            foreach (var propertyInfo in obj.GetType().GetCachedProperties<DataMemberAttribute>())
            {
                var dataType = BaseLibrary.GetValue(propertyInfo.PropertyInfo.PropertyType);
                if (dataType.IsObjectsChanged(propertyInfo.GetValue(obj), propertyInfo.GetValue(other)))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
