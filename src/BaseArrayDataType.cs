/*
 * Handles one-dimensional lists of T whose wire header is a ushort element count, so at most 65535
 * items fit. The constructor fetches the element codec and the ushort codec from BaseLibrary once.
 * Read takes the count and passes it to ReadArray, and WriteData writes the count and then calls
 * WriteArray; subclasses may override both with bulk forms. Comparison, printing and parsing work
 * on T[]: any other IList is seen as null there.
 */
namespace Obravel.ByteParser.DataTypes
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;
 
    public abstract class BaseArrayDataType<T, TA> : BaseDataType<TA> where TA : IList
    {
        /// <summary>
        /// Must return a list whose Count equals count, because ReadArray fills it by index from 0
        /// to count-1.
        /// </summary>
        protected abstract TA Create(ushort count);
 
        protected virtual string ToViewStringSeparator { get { return ","; } }
 
        /// <summary>
        /// Edit text puts one element per line and view text joins elements with commas;
        /// CustomParse accepts both forms because it splits on commas, spaces and line breaks.
        /// </summary>
        protected virtual string ToEditStringSeparator { get { return "\r\n"; } }
 
        protected virtual char[] CustomParseSplitChars
        {
            get
            {
                return new[] { ',', ' ', '\r', '\n' };
            }
        }
 
        protected BaseDataType<T> ValueDataType { get; private set; }
        protected UShortDataType SizeDataType { get; private set; }
        public override byte Size { get { return 2; } }
 
        protected override TA DefaultObject
        {
            get { return this.Create(0); }
        }
 
        protected BaseArrayDataType()
        {
            this.ValueDataType = BaseLibrary.GetValue<T>();
            this.SizeDataType = BaseLibrary.UShort;
        }
 
        protected override TA Read(BinaryReader reader)
        {
            ushort size = this.SizeDataType.ReadData(reader);
            return this.ReadArray(reader, size);
        }
 
        /// <summary>
        /// Element-by-element fallback: a count of 3 reads three values through the element codec
        /// into slots 0, 1 and 2.
        /// </summary>
        protected virtual TA ReadArray(BinaryReader reader, ushort count)
        {
            TA result = this.Create(count);
            for (int i = 0; i < count; i++)
            {
                result[i] = this.ValueDataType.ReadData(reader);
            }

            return result;
        }

        protected void WriteSize(BinaryWriter writer, int length)
        {
            // The count travels as a ushort; a longer array throws rather than write a count that
            // does not match the elements written after it.
            this.SizeDataType.WriteData(writer, checked((ushort)length));
        }

        public override void WriteData(BinaryWriter writer, TA data)
        {
            if (data == null)
            {
                // Null writes a zero count and no elements, so it reads back as an empty array.
                this.WriteSize(writer, 0);
                return;
            }

            // The count goes before the elements so ReadArray knows how many to take.
            this.WriteSize(writer, data.Count);
            this.WriteArray(writer, data);
        }

        protected virtual void WriteArray(BinaryWriter writer, TA data)
        {
            foreach (var t in data)
            {
                // Each element is cast to T, so a list holding values of another type throws here,
                // partway through writing.
                this.ValueDataType.WriteData(writer, (T)t);
            }
        }
        
        public override bool IsObjectsChanged(TA oldObj, TA newObj)
        {
            return this.IsChanged(oldObj as T[], newObj as T[]);
        }

        /// <summary>
        /// Two nulls are equal and a single null is a change. Otherwise the lengths must match, and
        /// each pair of elements is compared by the element codec until the first difference.
        /// </summary>
        private bool IsChanged(T[] oldObj, T[] newObj)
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

            if (oldObj.Length != newObj.Length)
            {
                return true;
            }

            for (int i = 0; i < oldObj.Length; i++)
            {
                if (this.ValueDataType.IsObjectsChanged(oldObj[i], newObj[i]))
                {
                    return true;
                }
            }

            return false;
        }

        public override string ToViewString(TA data)
        {
            return this.ToCustomString(data as T[], this.ToViewStringSeparator);
        }

        public override string ToEditString(TA data)
        {
            return this.ToCustomString(data as T[], this.ToEditStringSeparator);
        }


        /// <summary>
        /// The first element gets no leading separator: {1,2,3} gives "1,2,3" with the view
        /// separator and three lines with the edit separator. Elements always use the element's
        /// view form.
        /// </summary>
        private string ToCustomString(T[] data, string separator)
        {
            if (data == null || data.Length == 0)
            {
                return string.Empty;
            }

            var str = new StringBuilder(this.ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Length; i++)
            {
                str.AppendFormat("{0}{1}", separator, this.ValueDataType.ToViewString(data[i]));
            }

            return str.ToString();
        }

        /// <summary>
        /// ParseToArray always returns a T[], so when TA is some other list type the test fails and
        /// the empty default is returned.
        /// </summary>
        public override TA CustomParse(string value)
        {
            var obj = this.ParseToArray(value);
            if (!(obj is TA))
            {
                return this.DefaultObject;
            }

            return (TA)obj;
        }

        private object ParseToArray(string value)
        {
            var ss = this.SplitString(value);
            var arr = new T[ss.Length];

            for (int i = 0; i < ss.Length; i++)
            {
                arr[i] = this.ValueDataType.CustomParse(ss[i]);
            }

            return arr;
        }

        /// <summary>
        /// Splits on each char of CustomParseSplitChars and drops empty pieces, so "1, 2\r\n3"
        /// gives three tokens; value must not be null.
        /// </summary>
        private string[] SplitString(string value)
        {
            return value.Split(this.CustomParseSplitChars, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
