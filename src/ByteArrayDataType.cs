namespace Obravel.ByteParser.DataTypes
{
    using System.IO;
    /// <summary>
    /// Byte arrays bypass the element codec: the count header is followed by the raw bytes, read
    /// and written in one call.
    /// </summary>
    public class ByteArrayDataType : BaseArrayDataType<byte, byte[]>
    {
        protected override byte[] Create(ushort count)
        {
            return new byte[count];
        }

        protected override byte[] ReadArray(BinaryReader reader, ushort count)
        {
            // At the end of the stream this returns fewer than count bytes instead of throwing.
            return reader.ReadBytes(count);    
        }
 
        protected override void WriteArray(BinaryWriter writer, byte[] data)
        {
            writer.Write(data);
        }
    }
}
