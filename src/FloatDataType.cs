/*
 * Handles a 32-bit float as four bytes, parsed with float.Parse under the current culture. Fewer
 * than four remaining bytes read as 0.
 */
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class FloatDataType : ValueDataType<float>
    {
        public override byte Size
        {
            get { return 4; }
        }

        protected override float Read(BinaryReader reader)
        {
            return reader.ReadSingle();
        }

        public override void WriteData(BinaryWriter writer, float data)
        {
            writer.Write(data);
        }

        public override float CustomParse(string value)
        {
            return float.Parse(value);
        }

    }
}
