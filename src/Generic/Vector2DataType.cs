/*
 * Serializes a two-coordinate type T as X then Y, each handled by the data type chosen and cached
 * for T's first generic argument. Change checks fall back to T's own Equals.
 */
using System.IO;
using Obravel.ByteParser.Types;

namespace Obravel.ByteParser.DataTypes.Generic
{
    public class Vector2DataType<T> : BaseDataType<T> where T : IVector2, new()
    {
        private BaseDataType _dataType;

        private BaseDataType DataType
        {
            get { return _dataType ?? (_dataType = BaseLibrary.GetValue(typeof (T).GetGenericArguments()[0])); }
        }

        public override byte Size
        {
            get { return (byte) (DataType.Size*2); }
        }

        protected override T DefaultObject
        {
            get { return new T(); }
        }

        protected override T Read(BinaryReader reader)
        {
            var value = new T();
            // Arguments are evaluated from left to right, so the first value read is X, matching
            // the write order.
            value.Init(DataType.ToObject(reader), DataType.ToObject(reader));

            return value;
        }

        public override void WriteData(BinaryWriter writer, T data)
        {
            DataType.ToByteArray(writer, data.Xpoint);
            DataType.ToByteArray(writer, data.Ypoint);
        }

        public override T CustomParse(string value)
        {
            // Empty pieces are removed, so "5" gives X 5 with a default Y, and ":4" gives X 4.
            var data = value.Split(new[] {':'}, System.StringSplitOptions.RemoveEmptyEntries);
            var x = data.Length != 0 ? DataType.Parse(data[0]) : DataType.GetDefaultObject;
            var y = data.Length > 1 ? DataType.Parse(data[1]) : DataType.GetDefaultObject;
            var point = new T();
            point.Init(x, y);
            return point;
        }
    }
}
