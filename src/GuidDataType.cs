/*
 * Reads and writes a Guid as its sixteen raw bytes, and parses it from text with Guid.Parse.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Sixteen bytes in Guid.ToByteArray order.
    /// </summary>
    public class GuidDataType : ValueDataType<Guid>
    {
        public override byte Size
        {
            get { return 16; }
        }

        protected override Guid Read(BinaryReader reader)
        {
            // The Guid(byte[]) constructor throws unless it gets exactly sixteen bytes, so a
            // stream with fewer left makes this throw.
            return new Guid(reader.ReadBytes(Size));
        }

        public override void WriteData(BinaryWriter writer, Guid data)
        {
            writer.Write(data.ToByteArray());
        }

        public override Guid CustomParse(string value)
        {
            return Guid.Parse(value);
        }
    }
}
