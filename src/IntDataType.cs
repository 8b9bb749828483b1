/*
 * Handles a 32-bit integer as four little-endian bytes. As an ICollectionCount it writes ints
 * without narrowing, bounded by int.MaxValue.
 */
using System.IO;
using Obravel.ByteParser.Types;

namespace Obravel.ByteParser.DataTypes
{
    public class IntDataType : ValueDataType<int>, ICollectionCount
    {
        public override byte Size
        {
            get { return 4; }
        }

        protected override int Read(BinaryReader reader)
        {
            return reader.ReadInt32();
        }

        public override void WriteData(BinaryWriter writer, int data)
        {
            writer.Write(data);
        }

        public override int CustomParse(string value)
        {
            return int.Parse(value);
        }

        public int MaxValue
        {
            get { return int.MaxValue; }
        }

        public void Write(BinaryWriter writer, int value)
        {
            WriteData(writer, value);
        }

        /// <summary>
        /// Reads through Read, not ReadData, so a stream with fewer than four bytes left makes
        /// BinaryReader throw.
        /// </summary>
        public int ReadNumber(BinaryReader reader)
        {
            return Read(reader);
        }
    }
}
