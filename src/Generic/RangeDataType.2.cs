/*
 * Serializes a Range<T> as its From value followed by its To value, both handled by one element
 * data type that is supplied through the constructor or created on first use.
 */
using Obravel.ByteParser.Types;

namespace Obravel.ByteParser.DataTypes.Generic
{
	public class RangeDataType<TDT, T> : BaseDataType<Range<T>> where TDT : BaseDataType<T>, new()
	{
		private TDT _dataType;
		private TDT DataType
		{
			get { return _dataType ?? (_dataType = new TDT()); }
		}

		public RangeDataType()
		{}

		public RangeDataType(TDT valueDataType)
		{
			_dataType = valueDataType;
		}

		public override byte Size
		{
			get { return (byte)(DataType.Size *2); }
		}

		protected override Range<T> DefaultObject
		{
			get { return new Range<T>(); }
		}

		protected override Range<T> Read(System.IO.BinaryReader reader)
		{
			// C# evaluates arguments left to right, so From is read before To, matching the order
			// WriteData writes them.
			return new Range<T>(DataType.ReadData(reader), DataType.ReadData(reader));
		}

		public override void WriteData(System.IO.BinaryWriter writer, Range<T> data)
		{
			DataType.WriteData(writer, data.From);
			DataType.WriteData(writer, data.To);
		}

		public override bool IsObjectsChanged(Range<T> oldObj, Range<T> newObj)
		{
			return DataType.IsObjectsChanged(oldObj.From, newObj.From) || DataType.IsObjectsChanged(oldObj.To, newObj.To);
		}

		public override Range<T> CustomParse(string value)
		{
			// Text takes the form "from:to"; empty pieces are removed, so ":5" yields From 5 and
			// To default(T), and any missing part also becomes default(T).
			string[] parts = value.Split(new[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
			T from = parts.Length > 0 ? DataType.CustomParse(parts[0]) : default(T);
			T to = parts.Length > 1 ? DataType.CustomParse(parts[1]) : default(T);
			return new Range<T>(from, to);
		}
	}
}
