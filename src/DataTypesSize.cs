/*
 * Writes and reads a length prefix: one byte giving the width of the number that follows, then the
 * number itself. WriteSize takes the first of Byte, UShort and Int, in list order, whose MaxValue
 * holds the value. ReadSize reads the width byte and reads the number with the type whose Size
 * matches it.
 */
using System.Collections.Generic;

namespace Obravel.ByteParser.DataTypes
{
    public static class DataTypesSize
    {
        public static readonly List<ICollectionCount> _sizeDataTypes = new List<ICollectionCount>
            {
                BaseLibrary.Byte,
                BaseLibrary.UShort,
                BaseLibrary.Int
            };

        public static void WriteSize(System.IO.BinaryWriter writer, int size)
        {
            foreach (var dataType in _sizeDataTypes)
            {
                // List order decides the width, so a small value is written with the first type
                // that can hold it.
                if (dataType.MaxValue >= size)
                {
                    BaseLibrary.Byte.WriteData(writer, dataType.Size);
                    dataType.Write(writer, size);
                    break;
                }
            }
        }

        public static int ReadSize(System.IO.BinaryReader reader)
        {
            byte valSize = BaseLibrary.Byte.ReadData(reader);

            foreach (var dataType in _sizeDataTypes)
            {
                if (dataType.Size == valSize)
                {
                    return dataType.ReadNumber(reader);
                }
            }
            // A width byte that matches no type gives 0, and nothing more is read.
            return 0;
        }
    }
}
