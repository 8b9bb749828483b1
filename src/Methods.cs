namespace Obravel.ByteParser.DataTypes
{
    using System;
    using System.IO;

    public static class Methods
    {
        /// <summary>
        /// Reads a value of the given type, as DataTypeExt.ToBytes(object, Type, BinaryWriter)
        /// wrote it.
        /// </summary>
        public static object ToObject(Type type, BinaryReader reader)
        {
            return BaseLibrary.GetValue(type).ToObject(reader);
        }
    }
}
