/*
 * Handles text in BinaryReader's length-prefixed string format. Edit text is stored as typed,
 * except that "-" maps to the empty string through Parse.
 */
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class StringDataType : BaseDataType<string>
    {
        protected override string DefaultObject
        {
            get { return string.Empty; }
        }

        public override byte Size
        {
            get { return 2; }
        }

        protected override string Read(BinaryReader reader)
        {
            return reader.ReadString();
        }

        public override void WriteData(BinaryWriter writer, string data)
        {
            writer.Write(data);
        }

        /// <summary>
        /// CompareOrdinal compares char by char and accepts nulls, so two nulls count as unchanged
        /// and null against "" counts as a change.
        /// </summary>
        public override bool IsObjectsChanged(string oldObj, string newObj)
        {
            return string.CompareOrdinal(oldObj, newObj) != 0;
        }

        public override string CustomParse(string value)
        {
            return value;
        }
    }
}
