/*
 * Handles a 16-bit signed integer as two little-endian bytes, parsed with short.Parse. Fewer than
 * two remaining bytes give 0 through ReadData.
 */
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class ShortDataType : ValueDataType<short>
    {
        public override byte Size
        {
            get { return 2; }
        }

        protected override short Read(BinaryReader reader)
        {
            return reader.ReadInt16();
        }

        public override void WriteData(BinaryWriter writer, short data)
        {
            writer.Write(data);
        }

        public override short CustomParse(string value)
        {
            return short.Parse(value);
        }
    }
}
