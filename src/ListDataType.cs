/*
 * Serializes a list type T as an element count followed by each element. The element handler comes
 * from T's first generic argument and is cached. A null list is written as a zero count and so
 * reads back as an empty list. In text form each element is one line, and parsing splits on line
 * breaks.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Obravel.Extentions;

namespace Obravel.ByteParser.DataTypes
{
    public class ListDataType<T> : BaseCollectionDataType<T> where T : IList, new()
    {
        private BaseDataType _valueDataType;

        protected override string ToViewStringSeparator
        {
            get { return ","; }
        }

        protected override string ToEditStringSeparator
        {
            get { return "\r\n"; }
        }


        private BaseDataType ValueDataType
        {
            get { return _valueDataType ?? (_valueDataType = BaseLibrary.GetValue(typeof (T).GetGenericArguments()[0])); }
        }

        private Type GetInnerType { get; set; }

        protected override T DefaultObject
        {
            get { return new T(); }
        }

        protected override T Read(BinaryReader reader)
        {
            int size = DataTypesSize.ReadSize(reader);
            // Counts larger than the number of bytes left are rejected before anything is
            // allocated. For example, a count of 200 with 100 bytes left throws here, and ReadData
            // then returns new T().
            if (size > reader.BaseStream.Length - reader.BaseStream.Position)
                throw new InvalidDataException(string.Format("List size {0} exceeds remaining data length", size));
            var data = new T();
            for (int i = 0; i < size; i++)
            {
                // Each element goes through ToObject, so an element that runs past the end becomes
                // its type's default and the loop keeps going.
                data.Add(ValueDataType.ToObject(reader));
            }
            return data;
        }

        public override void WriteData(BinaryWriter writer, T data)
        {
            if (data == null)
            {
                DataTypesSize.WriteSize(writer, 0);
                return;
            }
            DataTypesSize.WriteSize(writer, data.Count);
            foreach (var o in data)
            {
                ValueDataType.ToByteArray(writer, o);
            }
        }

        public override bool IsObjectsChanged(T oldObj, T newObj)
        {
            // Null and empty are told apart: a null list against an empty one counts as a change.
            if (oldObj == null && newObj == null)
                return false;
            if (oldObj != null && newObj == null)
                return true;
            if (oldObj == null && newObj != null)
                return true;
			if (oldObj.Count != newObj.Count)
				return true;

            for (int i = 0; i < oldObj.Count; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i]))
                    return true;
            }
            return false;
        }

		/// <summary>
		/// Each element is formatted with its view text and joined by the given separator. A null
		/// or empty list gives an empty string.
		/// </summary>
		protected override string ToCustomString(T data, string separator)
		{
			if (data == null || data.Count <= 0)
				return string.Empty;
			var str = new StringBuilder(ValueDataType.ToViewString(data[0]));
			for (int i = 1; i < data.Count; i++)
			{
				str.AppendFormat("{0}{1}", separator, ValueDataType.ToViewString(data[i]));
			}
			return str.ToString();
		}

        public override T CustomParse(string value)
        {
            // Blank lines are skipped, so "1\r\n\r\n2" gives two elements, and a line of "-" gives
            // that element's default.
            var strings = value.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
            var data = new T();
            for (int i = 0; i < strings.Length; i++)
            {
                data.Add(ValueDataType.Parse(strings[i]));
            }
            return data;
        }
    }
}
