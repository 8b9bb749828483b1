/*
 * Encodes an IBaseDTO type, which may be a struct, as the plain sequence of its DataMember
 * property values in Order, with no mask and no length prefix. Nothing marks which values are
 * present, so every DataMember property must be IsRequired. Read and WriteData throw otherwise,
 * and also for a type with no such properties. The text form lists the same values separated by
 * commas. Each value is converted by the data type that BaseLibrary.GetValue returns for its
 * property type.
 */
using System;
using System.Linq;
using System.Text;
using Obravel.ByteParser.Types;
using Obravel.Extentions;

namespace Obravel.ByteParser.DataTypes
{
    public class IBaseDTOValueDataType<T> : BaseDataType<T> where T : IBaseDTO, new()
    {
        #region Override

    	/// <summary>
    	/// Размер в bytes
        /// </summary>
        public override byte Size
        {
            // 0 because the length depends on the property types and their values.
            get { return 0; }
        }

        protected override T DefaultObject
        {
            get { return new T(); }
        }

        protected override T Read(System.IO.BinaryReader reader)
        {
            Type tType = typeof(T);
            var propertyInfos = tType.GetCachedProperties<System.Runtime.Serialization.DataMemberAttribute>();
            if (propertyInfos == null || propertyInfos.Count <= 0)
            {
                throw new Exception(string.Format("Struct by type: {0}, has not properties with DataMember attribute.", tType.Name));
            }

            // Held as object so that, when T is a struct, every SetValue call changes this one
            // boxed instance, which the final cast unboxes.
            object obj = new T();

            propertyInfos = propertyInfos.OrderBy(x => x.AttributeT.Order).ToList();

            for (var i = 0; i < propertyInfos.Count; i++)
            {
                // Throws on an optional property, as WriteData does, since a fixed layout has no
                // way to skip a value.
                if (!propertyInfos[i].AttributeT.IsRequired)
                {
                    throw new Exception(string.Format("Struct property {0} must be required and must have a value.", propertyInfos[i].PropertyInfo.Name));
                }

                // Values are read back to back in Order. A change to the property set or their
                // order shifts every later value.
                var o = Methods.ToObject(propertyInfos[i].PropertyInfo.PropertyType, reader);
                propertyInfos[i].SetValue(obj, o);
            }

            return (T)obj;
        }

        /// <summary>
        /// Convert object to bytes format for writing in data store.
        /// </summary>
        /// <param name="writer">Writer is out.</param>
        /// <param name="data">Object for convert.</param>
        public override void WriteData(System.IO.BinaryWriter writer, T data)
        {
            Type dataType = typeof(T);

            var propertyInfos = dataType.GetCachedProperties<System.Runtime.Serialization.DataMemberAttribute>();

            if (propertyInfos == null || propertyInfos.Count <= 0)
            {
                throw new Exception(string.Format("Struct by type: {0}, has not properties with DataMember attribute.", dataType.Name));
            }

            propertyInfos = propertyInfos.OrderBy(x => x.AttributeT.Order).ToList();

            for (var i = 0; i < propertyInfos.Count; i++)
            {
                var propertyInfo = propertyInfos[i];

                var value = propertyInfo.GetValue(data);

                if (!propertyInfo.AttributeT.IsRequired)
                {
                    throw new Exception(string.Format("Struct property {0} must be required and must have a value.", propertyInfo.PropertyInfo.Name));
                }

                // Value types cannot be null here, so only reference-type values are checked
                // before encoding.
                if (!propertyInfo.PropertyInfo.PropertyType.IsValueType)
                {
                    if (value == null)
                    {
                        throw new Exception(string.Format("Property {0} is required and must have a value.", propertyInfo.PropertyInfo.Name));
                    }
                }

                value.ToBytes(propertyInfo.PropertyInfo.PropertyType, writer);
            }
        }
        #endregion


        #region Override2

        /// <summary>
        /// Парсит объект из текста.
        /// </summary>
        /// <param name="value">Текст.</param>
        /// <returns>Полученный объект из текста.</returns>
        public override T CustomParse(string value)
        {
            Type tType = typeof(T);
            // Boxed for the same reason as in Read.
            object obj = Activator.CreateInstance<T>();
            var propertyInfos = tType.GetCachedProperties<System.Runtime.Serialization.DataMemberAttribute>();
            if (propertyInfos == null || propertyInfos.Count <= 0)
            {
                throw new Exception(string.Format("Struct by type: {0}, has not properties with DataMember attribute.", tType.Name));
            }

            // Example: "3,7" for two properties gives "3" to the first and "7" to the second, in
            // Order. A value that contains a comma splits into two parts. Fewer parts than
            // properties throws IndexOutOfRangeException, and extra parts are ignored.
            string[] values = value.Split(',');

            propertyInfos = propertyInfos.OrderBy(x => x.AttributeT.Order).ToList();

            for (var i = 0; i < propertyInfos.Count; i++)
            {
                // Unlike Read, this does not check IsRequired.
                var o = BaseLibrary.GetValue(propertyInfos[i].PropertyInfo.PropertyType).Parse(values[i]);
                propertyInfos[i].SetValue(obj, o);
            }

            return (T)obj;
        }


        /// <summary>
        /// Convert data to string for view in GUI.
        /// </summary>
        /// <param name="data">Data for convert.</param>
        public override string ToViewString(T data)
        {
            Type tType = typeof(T);
            var propertyInfos = tType.GetCachedProperties<System.Runtime.Serialization.DataMemberAttribute>();
            if (propertyInfos == null || propertyInfos.Count <= 0)
            {
                throw new Exception(string.Format("Struct by type: {0}, has not properties with DataMember attribute.", tType.Name));
            }

            propertyInfos = propertyInfos.OrderBy(x => x.AttributeT.Order).ToList();

            var sb = new StringBuilder();
            for (var i = 0; i < propertyInfos.Count; i++)
            {
                var propertyInfo = propertyInfos[i];
                var o = propertyInfo.GetValue(data);
                var s = BaseLibrary.GetValue(propertyInfo.PropertyInfo.PropertyType).ToViewString(o);
                sb.Append(s);

                // Commas go only between values, so CustomParse can split the output back into one
                // part per property, as long as no value's text contains a comma.
                if (i < propertyInfos.Count - 1)
                {
                    sb.Append(",");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Checks changes in objects and returns whether or not this object was changed
        /// </summary>
        public override bool IsObjectsChanged(T oldObj, T newObj)
        {
            // Compared through IBaseDTOEquals, as IBaseDTODataType does.
            return !oldObj.IBaseDTOEquals(newObj);
        }


        #endregion
    }
}
