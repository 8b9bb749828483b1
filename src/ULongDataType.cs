/*
 * Encodes System.UInt64 as 8 little-endian bytes through BinaryWriter, and parses text with
 * UInt64.Parse.
 */
using System;

namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Представляет тип данных для <see cref="UInt64">System.ulong</see>.
    /// </summary>
    public class ULongDataType : ValueDataType<ulong>
    {
        #region Override

        public override byte Size
        {
            // Fixed 8 bytes, the width that ReadUInt64 consumes.
            get { return 8; }
        }

        protected override ulong Read(System.IO.BinaryReader reader)
        {
            return reader.ReadUInt64();
        }

        public override void WriteData(System.IO.BinaryWriter writer, ulong data)
        {
            writer.Write(data);
        }

        public override ulong CustomParse(string value)
        {
            // Accepts values from 0 up to UInt64.MaxValue; anything outside that range throws
            // OverflowException.
            return UInt64.Parse(value);
        }

        #endregion
    }
}
