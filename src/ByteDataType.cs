/*
 * Handles one unsigned byte and, as an ICollectionCount, writes and reads an int as that single
 * byte, with MaxValue 255 as the largest int it can carry.
 */
using System.IO;
using Obravel.ByteParser.Types;

namespace Obravel.ByteParser.DataTypes
{
    public class ByteDataType : ValueDataType<byte>, ICollectionCount
    {
        public override byte Size
        {
            get { return 1; }
        }

        protected override byte Read(BinaryReader reader)
        {
            return reader.ReadByte();
        }

        public override void WriteData(BinaryWriter writer, byte data)
        {
            writer.Write(data);
        }

        public override byte CustomParse(string value)
        {
            return byte.Parse(value);
        }


  
        public int MaxValue
        {
            get { return byte.MaxValue; }
        }

        /// <summary>
        /// Only ints from 0 to MaxValue fit through this cast to byte.
        /// </summary>
        public void Write(BinaryWriter writer, int value)
        {
            WriteData(writer, (byte)value);
        }

        /// <summary>
        /// Calls Read directly, skipping ReadData's end-of-stream checks.
        /// </summary>
        public int ReadNumber(BinaryReader reader)
        {
            return Read(reader);
        }
    }
}
