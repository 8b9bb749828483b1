/*
 * Extension methods that look up the codec for a type in BaseLibrary and use it to turn values
 * into bytes or text, or bytes back into values. The byte[] overloads wrap a MemoryStream and a
 * BinaryWriter or BinaryReader around a single codec call. The overloads that take a writer or
 * reader work inside an existing stream. Overloads differ in whether the codec comes from a Type
 * argument, from the generic parameter or from a caller-supplied instance.
 */
namespace Obravel.ByteParser.DataTypes
{
    using System;
    using System.IO;
 
    public static class DataTypeExt
    {
        public static byte[] ToBytes(this object data, Type type)
        {
            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms))
                {
                    data.ToBytes(type, writer);
                }
                // ToArray is read after the writer's using block ends, which flushes it;
                // MemoryStream.ToArray still works once the stream is closed.
                return ms.ToArray();
            }
        }
 
        public static void ToBytes(this object data, Type type, BinaryWriter writer)
        {
            var dataType = BaseLibrary.GetValue(type);
            dataType.ToByteArray(writer, data); 
        }

        /// <summary>
        /// The codec is chosen by the compile-time type T, not by the value's runtime type.
        /// </summary>
        public static byte[] ToBytes<T>(this T data)
        {
            var dataType = BaseLibrary.GetValue<T>();
            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms))
                {
                    dataType.ToByteArray(writer, data);
                }
                return ms.ToArray();
            }
        }
 
        public static void ToBytes<T>(this T data, BinaryWriter writer)
        {
            var dataType = BaseLibrary.GetValue<T>();
            dataType.WriteData(writer, data);
        }
 
        public static byte[] ToBytes<TR, T>(this T data, TR dataType) where TR : BaseDataType<T>
        {
            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms))
                {
                    dataType.WriteData(writer, data);
                }
                return ms.ToArray();
            }
        }
 
        public static string ToViewString(this object data, Type type)
        {
            var dataType = BaseLibrary.GetValue(type);
            return dataType.ToViewString(data);
        }
 
        public static string ToViewString<T>(this T data)
        {
            var dataType = BaseLibrary.GetValue<T>();
            return dataType.ToViewString(data);
        }
 
        public static string ToEditString(this object data, Type type)
        {
            var dataType = BaseLibrary.GetValue(type);
            return dataType.ToEditString(data);
        }
 
        public static string ToEditString<T>(this T data)
        {
            var dataType = BaseLibrary.GetValue<T>();
            return dataType.ToEditString(data);
        }
 
        public static T ToDataType<T>(this BinaryReader reader)
        {
            var dataType = BaseLibrary.GetValue<T>();
            return dataType.ReadData(reader);
        }
 
        public static T ToDataType<T>(this byte[] bytes)
        {
            var dataType = BaseLibrary.GetValue<T>();
            // Null or empty input returns the codec's default object without reading anything.
            if (bytes == null || bytes.Length == 0)
            {
                return (T)dataType.GetDefaultObject;
            }

 
            using (var reader = new BinaryReader(new MemoryStream(bytes)))
            {
                return dataType.ReadData(reader);
            }
        }
 
        public static T ToDataType<TR, T>(this byte[] bytes, TR dataType) where TR : BaseDataType<T>
        {
            // Only null is short-circuited here; an empty array still goes to ReadData over an
            // empty stream.
            if (bytes == null)
            {
                return (T)dataType.GetDefaultObject;
            }

            using (var reader = new BinaryReader(new MemoryStream(bytes)))
            {
                return dataType.ReadData(reader);
            }
        }
    }
}
