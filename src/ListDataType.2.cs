/*
 * Serializes a list as a size prefix followed by each element in order, delegating elements to a
 * TR instance that is supplied through the constructor or created on first use, and converts lists
 * to text. The view form joins elements with commas, while the edit form and CustomParse use line
 * breaks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Obravel.ByteParser.DataTypes
{
	public class ListDataType<T, TR> : BaseCollectionDataType<List<T>> where TR : BaseDataType<T>, new()
	{
		protected override string ToViewStringSeparator
		{
			get { return ","; }
		}

		protected override string ToEditStringSeparator
		{
			get { return "\r\n"; }
		}

		private TR _valueDataType;

		private TR ValueDataType
		{
			get { return _valueDataType ?? (_valueDataType = new TR()); }
		}

		protected override List<T> DefaultObject
		{
			get { return new List<T>(); }
		}

		public ListDataType()
		{
		}

		public ListDataType(TR valueDataType)
		{
			_valueDataType = valueDataType;
		}

		protected override List<T> Read(BinaryReader reader)
		{
			int count = DataTypesSize.ReadSize(reader);
			List<T> data = new List<T>();
			for (int i = 0; i < count; i++)
			{
				data.Add(ValueDataType.ReadData(reader));
			}
			return data;
		}

		public override void WriteData(BinaryWriter writer, List<T> data)
		{
			if (data == null)
			{
				// Null is written as a zero count and therefore reads back as an empty list.
				DataTypesSize.WriteSize(writer, 0);
				return;
			}
			DataTypesSize.WriteSize(writer, data.Count);
			foreach (T item in data)
			{
				ValueDataType.WriteData(writer, item);
			}
		}

		public override bool IsObjectsChanged(List<T> oldObj, List<T> newObj)
		{
			if (oldObj == null && newObj == null)
			{
				return false;
			}
			if (oldObj != null && newObj == null)
			{
				return true;
			}
			if (oldObj == null && newObj != null)
			{
				return true;
			}
			if (oldObj.Count != newObj.Count)
			{
				return true;
			}

			// Elements are compared pairwise by position, so the same items in another order count
			// as a change.
			for (int i = 0; i < oldObj.Count; i++)
			{
				if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) return true;
			}

			return false;
		}

		protected override string ToCustomString(List<T> data, string separator)
		{
			if (data == null || data.Count == 0)
			{
				return string.Empty;
			}

			// The separator goes only between elements, so [1,2] with "," gives "1,2" with no
			// trailing separator.
			StringBuilder str = new StringBuilder(ValueDataType.ToViewString(data[0]));
			for (int i = 1; i < data.Count; i++)
			{
				str.AppendFormat("{0}{1}", separator, ValueDataType.ToViewString(data[i]));
			}
			return str.ToString();
		}
		public override List<T> CustomParse(string value)
		{
			// Only line breaks split the input and blank lines are dropped, so a comma-joined view
			// string parses as a single element.
			string[] parts = value.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			List<T> result = new List<T>(parts.Length);

			for (int i = 0; i < parts.Length; i++)
			{
				result.Add(ValueDataType.CustomParse(parts[i]));
			}

			return result;
		}
	}
}
