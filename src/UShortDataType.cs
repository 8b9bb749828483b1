/*
 * Handles a 16-bit unsigned integer as two bytes. As an ICollectionCount it carries ints from 0 to
 * 65535.
 */
using System.IO;
using Obravel.ByteParser.Types;

namespace Obravel.ByteParser.DataTypes
{
    public class UShortDataType : ValueDataType<ushort>, ICollectionCount
    {
        public override byte Size
        {
            get { return 2; }
        }

        protected override ushort Read(BinaryReader reader)
        {
            return reader.ReadUInt16();
        }

        public override void WriteData(BinaryWriter writer, ushort data)
        {
            writer.Write(data);
        }

        public override ushort CustomParse(string value)
        {
            return ushort.Parse(value);
        }


  
        public int MaxValue
        {
            get { return ushort.MaxValue; }
        }

        /// <summary>
        /// Only ints from 0 to MaxValue fit through this cast to ushort.
        /// </summary>
        public void Write(BinaryWriter writer, int value)
        {
            WriteData(writer, (ushort)value);
        }

        /// <summary>
        /// Calls Read directly, so a stream with fewer than two bytes left makes BinaryReader throw
        /// instead of returning a default.
        /// </summary>
        public int ReadNumber(BinaryReader reader)
        {
            return Read(reader);
        }
    }
}
