/*
 * Handles one signed byte, parsed with sbyte.Parse. The default is 0, and Size 1 lets ReadData
 * return 0 at the end of the stream.
 */
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class SByteDataType : ValueDataType<sbyte>
    {
        public override byte Size
        {
            get { return 1; }
        }

        protected override sbyte Read(BinaryReader reader)
        {
            return reader.ReadSByte();
        }

        public override void WriteData(BinaryWriter writer, sbyte data)
        {
            writer.Write(data);
        }

        public override sbyte CustomParse(string value)
        {
            return sbyte.Parse(value);
        }

    }
}
