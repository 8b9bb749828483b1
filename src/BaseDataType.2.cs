/*
 * Adapts the untyped BaseDataType members to a typed T. Each Object-taking override casts its
 * argument and forwards it to a typed abstract or virtual method that a subclass supplies. Reading
 * is guarded: an unreadable stream, too few remaining bytes, or an exception in Read all yield
 * DefaultObject instead of throwing, and the exception is logged. Parsing treats "-" as the
 * default value.
 */
using System;
using System.IO;

using Obravel.Logger;

namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// TTypeCode is the enum whose value becomes the one-byte type code, so its underlying values
    /// must fit in a byte or Type throws.
    /// </summary>
    public abstract class BaseDataType<T, TTypeCode> : BaseDataType where TTypeCode : struct, IComparable
    {
        protected abstract T DefaultObject { get; }
        protected abstract TTypeCode TypeValue { get; }
        protected abstract T Read(BinaryReader reader);
        public abstract void WriteData(BinaryWriter writer, T data);
        public abstract T CustomParse(string value);

        private const string Empty = "-";

        public byte Type
        {
            get { return Convert.ToByte(TypeValue); }
        }
        public override Object GetDefaultObject
        {
            get { return DefaultObject; }
        }

        public override Type GetSourceType
        {
            get { return typeof(T); }
        }

        public T ReadData(BinaryReader reader)
        {
            if (!reader.BaseStream.CanRead) return DefaultObject;
            // Checks that Size bytes remain after the current position; for example, Position 10,
            // Size 4 and Length 12 give 14 > 12, so nothing is read and the position is left
            // unchanged.
            if (reader.BaseStream.Position + Size > reader.BaseStream.Length) return DefaultObject;

            try
            {
                return Read(reader);
            }
            catch (Exception exception)
            {
                Log.e("{0}.ReadData exception: {1}", GetType().Name, exception);
                return DefaultObject;
            }
        }


        public override Object ToObject(BinaryReader reader)
        {
            return ReadData(reader);
        }

        public override void ToByteArray(BinaryWriter writer, Object data)
        {
            // The cast throws if data is not a T, and Validate performs the matching check.
            WriteData(writer, (T)data);
        }

        public override Object Parse(string value)
        {
            return value == Empty ? DefaultObject : CustomParse(value);
        }

        public override bool Validate(Object data)
        {
            return data is T;
        }

        public virtual bool IsObjectsChanged(T oldObj, T newObj)
        {
            // Throws if oldObj is null; a subclass can override this for null handling or deeper
            // comparison.
            return !oldObj.Equals(newObj);
        }

        public override bool IsObjectsChanged(Object oldObj, Object newObj)
        {
            return IsObjectsChanged((T)oldObj, (T)newObj);
        }

        public virtual string ToViewString(T data)
        {
            return data.ToString();
        }

        public override string ToViewString(Object data)
        {
            return ToViewString((T)data);
        }
    }
}
