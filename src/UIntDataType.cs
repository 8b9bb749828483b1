/*
 * Encodes System.UInt32 as 4 little-endian bytes through BinaryWriter, and parses text with
 * UInt32.Parse.
 */
using System;

namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Представляет тип данных для <see cref="UInt32">System.UInt32</see>.
    /// </summary>
    public class UIntDataType : ValueDataType<uint>
    {
        #region Override

        public override byte Size
        {
            // Fixed 4 bytes, the width that ReadUInt32 consumes.
            get { return 4; }
        }

        protected override uint Read(System.IO.BinaryReader reader)
        {
            return reader.ReadUInt32();
        }

        public override void WriteData(System.IO.BinaryWriter writer, uint data)
        {
            writer.Write(data);
        }

        public override uint CustomParse(string value)
        {
            // Negative or too-large text throws OverflowException; non-numeric text throws
            // FormatException.
            return UInt32.Parse(value);
        }

        #endregion
    }
}
