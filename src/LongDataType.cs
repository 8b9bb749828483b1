/*
 * Encodes System.Int64 as the 8 little-endian bytes that BinaryWriter writes, and parses text with
 * Int64.Parse.
 */
using System;

namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Представляет тип данных для <see cref="Int64">System.Int64</see>.
    /// </summary>
    public class LongDataType : ValueDataType<long>
    {
        #region Override

        public override byte Size
        {
            // Fixed 8 bytes, matching ReadInt64.
            get { return 8; }
        }

        protected override long Read(System.IO.BinaryReader reader)
        {
            return reader.ReadInt64();
        }

        public override void WriteData(System.IO.BinaryWriter writer, long data)
        {
            writer.Write(data);
        }

        public override long CustomParse(string value)
        {
            // Throws FormatException on non-numeric text and OverflowException outside the Int64
            // range.
            return Int64.Parse(value);
        }

        #endregion
    }
}
