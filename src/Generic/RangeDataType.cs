/*
 * Serializes a range type T as its two ends written one after the other. Each end is handled by
 * the data type chosen for T's first generic argument. Reading and parsing build a fresh T and
 * fill it through IRange.Init.
 */
using System.IO;
using Obravel.ByteParser.Types;

namespace Obravel.ByteParser.DataTypes.Generic
{
    public class RangeDataType<T> : BaseDataType<T> where T : IRange, new()
    {
        private BaseDataType _dataType;

        /// <summary>
        /// Looked up once on first use and then cached. T must be a generic type, because its first
        /// type argument selects the handler for the ends.
        /// </summary>
        private BaseDataType DataType
        {
            get { return _dataType ?? (_dataType = BaseLibrary.GetValue(typeof (T).GetGenericArguments()[0])); }
        }

        public override byte Size
        {
            // Twice the size of one end, for example 8 when the ends are 4-byte ints.
            get { return (byte) (DataType.Size*2); }
        }

        protected override T DefaultObject
        {
            get { return new T(); }
        }

        protected override T Read(BinaryReader reader)
        {
            var value = new T();
            // C# evaluates arguments from left to right, so the first value read becomes the start
            // and the second the end, the same order WriteData uses.
            value.Init(DataType.ToObject(reader), DataType.ToObject(reader));

            return value;
        }

        public override void WriteData(BinaryWriter writer, T data)
        {
            DataType.ToByteArray(writer, data.FromO);
            DataType.ToByteArray(writer, data.ToO);
        }

        public override bool IsObjectsChanged(T oldObj, T newObj)
        {
            // Each end is compared by the element type, as a range has no Equals of its own.
            return DataType.IsObjectsChanged(oldObj.FromO, newObj.FromO) || DataType.IsObjectsChanged(oldObj.ToO, newObj.ToO);
        }

        public override T CustomParse(string value)
        {
            // Blank pieces are dropped: "3:7" gives 3 to 7, "3" gives 3 to the default, and ":7"
            // gives 7 as the start with a default end.
            var data = value.Split(new[] {':'}, System.StringSplitOptions.RemoveEmptyEntries);
            var from = data.Length != 0 ? DataType.Parse(data[0]) : DataType.GetDefaultObject;
            var to = data.Length > 1 ? DataType.Parse(data[1]) : DataType.GetDefaultObject;
            var range = new T();
            range.Init(from, to);
            return range;
        }
    }
}
