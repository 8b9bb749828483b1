/*
 * Converts values of one kind between bytes, edit or display text, and back, with a non-generic
 * face for callers that only hold objects and a generic base for a type T. The object members cast
 * their arguments to T and forward to the typed members, and subclasses supply Read, WriteData,
 * CustomParse, Size and a default. ReadData checks every read first and falls back to the default
 * instead of throwing.
 */
using System;
using System.IO;
using Obravel.Logger;

namespace Obravel.ByteParser.DataTypes
{
    public abstract class BaseDataType
    {
		public abstract object GetDefaultObject { get; }
		public abstract Type GetSourceType { get; }
		public abstract byte Size { get; }
        public abstract object ToObject(BinaryReader reader);
        public abstract void ToByteArray(BinaryWriter writer, object data);
        public abstract object Parse(string value);
        public abstract bool Validate(object data);
        public abstract bool IsObjectsChanged(object oldObj, object newObj);
        public abstract string ToViewString(object data);
        public abstract string ToEditString(object data);
    }

    public abstract class BaseDataType<T> : BaseDataType
    {
        /// <summary>
        /// Text equal to this marker parses to DefaultObject and never reaches CustomParse.
        /// </summary>
        private const string Empty = "-";

		protected abstract T DefaultObject { get; }

        protected abstract T Read(BinaryReader reader);
        public abstract void WriteData(BinaryWriter writer, T data);

        public abstract T CustomParse(string value);

		public override object GetDefaultObject { get { return DefaultObject; } }

		public override Type GetSourceType { get { return typeof(T); } }

        /// <summary>
        /// Returns DefaultObject without touching the stream when the stream can't be read or fewer
        /// than Size bytes remain. For example, a handler with Size 4 at position 10 of a 12-byte
        /// stream returns the default and leaves the position at 10.
        /// </summary>
        public T ReadData(BinaryReader reader)
        {
            if (!reader.BaseStream.CanRead)
                return DefaultObject;
            if (reader.BaseStream.Position >= reader.BaseStream.Length)
                return DefaultObject;
            if (reader.BaseStream.Position + Size > reader.BaseStream.Length)
                return DefaultObject;
            try
            {
                return Read(reader);
            }
            catch (Exception e)
            {
                // A failure inside Read is logged and turned into the default, though Read may
                // already have moved the stream position.
                Log.e("{0}.ReadData exception: {1}", GetType().Name, e);
                return DefaultObject;
            }
        }

        public override object ToObject(BinaryReader reader)
        {
            return ReadData(reader);
        }

        public override void ToByteArray(BinaryWriter writer, object data)
        {
            WriteData(writer, (T) data);
        }

        public override object Parse(string value)
        {
            return value == Empty ? DefaultObject : CustomParse(value);
        }

        public override bool Validate(object data)
        {
            // True only for a non-null instance of T, which is what the casts in the object
            // overloads need.
            return data is T;
        }

        public virtual bool IsObjectsChanged(T oldObj, T newObj)
        {
            // Uses T's own Equals, so oldObj must not be null when T is a reference type.
            return !oldObj.Equals(newObj);
        }

        public override bool IsObjectsChanged(object oldObj, object newObj)
        {
            return IsObjectsChanged((T)oldObj, (T)newObj);
        }

        public virtual string ToViewString(T data)
        {
            return data.ToString();
        }

        public override string ToViewString(object data)
        {
            return ToViewString((T) data);
        }

        public virtual string ToEditString(T data)
        {
            return data.ToString();
        }

        public override string ToEditString(object data)
        {
            return ToEditString((T) data);
        }


    }
}
