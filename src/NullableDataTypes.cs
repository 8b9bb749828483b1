/*
 * Builds nullable data types on top of non-nullable ones. BaseNullableDataType looks up the inner
 * data type for TR through BaseLibrary.GetValue on first use. Each subclass only supplies the two
 * conversions between T and TR. Read always reads one inner value, and WriteData writes nothing
 * for null and otherwise the inner encoding, so the bytes carry no null marker. In
 * IBaseDTODataType, an optional nullable property that is null is left out through its mask bit.
 * Empty or null text parses to null.
 */
using System;
using Obravel.ByteParser.Types;

namespace Obravel.ByteParser.DataTypes
{
    public abstract class BaseNullableDataType<T, TR> : BaseDataType<T>
        where TR : struct
    {
        #region Methods
        /// <summary>
        /// Cached after the first lookup and reused by every later call on this instance.
        /// </summary>
        private BaseDataType<TR> _dataType;

        private BaseDataType<TR> DataType
        {
            get
            {
                return _dataType ?? (_dataType = BaseLibrary.GetValue<TR>());
            }
        }

        /// <summary>
        /// Lifts an inner value, read from the stream or parsed from text, into T.
        /// </summary>
        protected abstract T Convert(TR o);
        /// <summary>
        /// Unwraps T for writing. WriteData calls it only for non-null data.
        /// </summary>
        protected abstract TR Convert(T o);

        #endregion

        #region Override

    	/// <summary>
        /// Размер в bytes
        /// </summary>
        public override byte Size
        {
            // 0 here; the inner type's Size is not passed through.
            get { return 0; }
        }

        protected override T DefaultObject
        {
            // For every Nullable subclass below, default(T) is null.
            get { return default(T); }
        }

        protected override T Read(System.IO.BinaryReader reader)
        {
            return Convert(DataType.ReadData(reader));
        }

        public override void WriteData(System.IO.BinaryWriter writer, T data)
        {
            // Null produces no bytes. A non-null value is written exactly as the inner type writes
            // TR.
            if (data != null)
            {
                DataType.WriteData(writer, Convert(data));
            }
        }

        public override T CustomParse(string value)
        {
            // Empty or null text gives null without reaching the inner parser.
            if (String.IsNullOrEmpty(value))
            {
                return DefaultObject;
            }

            return Convert(DataType.CustomParse(value));
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="Boolean">System.Boolean</see>.
    /// </summary>
    public class NullableBooleanDataType : BaseNullableDataType<bool?, bool>
    {
        #region Override2

        /// <summary>
        /// The implicit conversion lifts the bool into a bool?.
        /// </summary>
        protected override bool? Convert(bool o)
        {
            return o;
        }

        /// <summary>
        /// Value throws InvalidOperationException on null, and the null check in WriteData keeps
        /// that from happening.
        /// </summary>
        protected override bool Convert(bool? o)
        {
            return o.Value;
        }

        #endregion
    }

	/// <summary>
    /// Представляет тип данных для <see cref="Byte">System.Byte</see>.
    /// </summary>
	public class NullableByteDataType : BaseNullableDataType<byte?, byte>
	{
		#region Override2

        protected override byte? Convert(byte o)
        {
            return o;
        }

        protected override byte Convert(byte? o)
        {
            return o.Value;
        }

		#endregion
	}

    /// <summary>
    /// Представляет тип данных для <see cref="ColorType">Obravel.ByteParser.Types.ColorType</see>.
    /// </summary>
    public class NullableColorDataType : BaseNullableDataType<ColorType?, ColorType>
    {
        #region Override2

        /// <summary>
        /// ColorType must be a struct to satisfy the TR : struct constraint.
        /// </summary>
        protected override ColorType? Convert(ColorType o)
        {
            return o;
        }

        protected override ColorType Convert(ColorType? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Pairs Date? with Date. The inner data type is whatever BaseLibrary.GetValue&lt;Date&gt;()
    /// returns.
    /// </summary>
    public class NullableDateDataType : BaseNullableDataType<Date?, Date>
    {
        #region Override2

        protected override Date? Convert(Date o)
        {
            return o;
        }

        protected override Date Convert(Date? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="Double">System.Double</see>.
    /// </summary>
    public class NullableDoubleDataType : BaseNullableDataType<double?, double>
    {
        #region Override2

        protected override double? Convert(double o)
        {
            return o;
        }

        protected override double Convert(double? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="Single">System.Single</see>.
    /// </summary>
    public class NullableFloatDataType : BaseNullableDataType<float?, float>
    {
        #region Override2

        protected override float? Convert(float o)
        {
            return o;
        }

        protected override float Convert(float? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="Guid">System.Guid</see>.
    /// </summary>
    public class NullableGuidDataType : BaseNullableDataType<Guid?, Guid>
    {
        #region Override2

        /// <summary>
        /// Wraps Guid the same way, so the inner Guid type decides the bytes written.
        /// </summary>
        protected override Guid? Convert(Guid o)
        {
            return o;
        }

        protected override Guid Convert(Guid? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="ImageType">Obravel.ByteParser.Types.ImageType</see>.
    /// </summary>
    public class NullableImageDataType : BaseNullableDataType<ImageType?, ImageType>
    {
        #region Override2

        protected override ImageType? Convert(ImageType o)
        {
            return o;
        }

        /// <summary>
        /// Unwraps only non-null values, as in every subclass here.
        /// </summary>
        protected override ImageType Convert(ImageType? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="Int32">System.Int32</see>.
    /// </summary>
    public class NullableIntDataType : BaseNullableDataType<int?, int>
    {
        #region Override2

        /// <summary>
        /// int? over int. CustomParse hands non-empty text to the inner int type's parser.
        /// </summary>
        protected override int? Convert(int o)
        {
            return o;
        }

        protected override int Convert(int? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="Int64">System.Int64</see>.
    /// </summary>
    public class NullableLongDataType : BaseNullableDataType<long?, long>
    {
        #region Override2

        protected override long? Convert(long o)
        {
            return o;
        }

        protected override long Convert(long? o)
        {
            return o.Value;
        }

        #endregion
    }

	/// <summary>
    /// Представляет тип данных для <see cref="SByte">System.SByte</see>.
    /// </summary>
	public class NullableSByteDataType : BaseNullableDataType<sbyte?, sbyte>
	{
		#region Override2

        protected override sbyte? Convert(sbyte o)
        {
            return o;
        }

        /// <summary>
        /// sbyte? over sbyte, with the same lift and unwrap.
        /// </summary>
        protected override sbyte Convert(sbyte? o)
        {
            return o.Value;
        }

		#endregion
	}

    /// <summary>
    /// Представляет тип данных для <see cref="Int16">System.Int16</see>.
    /// </summary>
    public class NullableShortDataType : BaseNullableDataType<short?, short>
    {
        #region Override2

        protected override short? Convert(short o)
        {
            return o;
        }

        /// <summary>
        /// Reached only with a value, so short data is written exactly as the inner short type
        /// writes it.
        /// </summary>
        protected override short Convert(short? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="UInt32">System.uint</see>.
    /// </summary>
    public class NullableUIntDataType : BaseNullableDataType<uint?, uint>
    {
        #region Override2

        protected override uint? Convert(uint o)
        {
            return o;
        }

        /// <summary>
        /// Unwraps to uint. Only WriteData reaches it, after its null check.
        /// </summary>
        protected override uint Convert(uint? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="UInt64">System.ulong</see>.
    /// </summary>
    public class NullableULongDataType : BaseNullableDataType<ulong?, ulong>
    {
        #region Override2

        protected override ulong? Convert(ulong o)
        {
            return o;
        }

        protected override ulong Convert(ulong? o)
        {
            return o.Value;
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="UInt16">System.ushort</see>.
    /// </summary>
    public class NullableUShortDataType : BaseNullableDataType<ushort?, ushort>
    {
        #region Override2

        protected override ushort? Convert(ushort o)
        {
            return o;
        }

        /// <summary>
        /// The subclasses differ only in T and TR; the base class holds all the encoding logic.
        /// </summary>
        protected override ushort Convert(ushort? o)
        {
            return o.Value;
        }

        #endregion
    }

}
