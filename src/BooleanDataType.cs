/*
 * Stores a bool as one byte, 1 for true and 0 for false. On read, any non-zero byte counts as
 * true.
 */
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class BooleanDataType : ValueDataType<bool>
    {
		protected override bool DefaultObject
        {
            get { return false; }
        }

        public override byte Size
        {
            get { return 1; }
        }

        protected override bool Read(BinaryReader reader)
        {
            return reader.ReadByte() != 0;
        }

        public override void WriteData(BinaryWriter writer, bool data)
        {
            writer.Write(ToByte(data));
        }

        private static byte ToByte(bool data)
        {
            return data ? (byte) 1 : (byte) 0;
        }

        /// <summary>
        /// Edit text is the byte form from ToEditString, so only "1" gives true, "0" or "2" give
        /// false, and non-numeric text throws.
        /// </summary>
        public override bool CustomParse(string value)
        {
            return byte.Parse(value) == 1;
        }


        public override string ToViewString(bool data)
        {
            return base.ToViewString(data);
        }

        public override string ToEditString(bool data)
        {
            return ToByte(data).ToString();
        }
    }
}
