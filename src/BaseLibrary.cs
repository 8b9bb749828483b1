/*
 * Keeps one shared data type per .NET type in a static dictionary, which is filled with the
 * built-in scalars, nullables, arrays and 2D arrays the first time the class is used. GetValue
 * answers from that dictionary under a lock. On a miss, Create builds a generic data type for
 * list, dictionary, range, vector and DTO types; otherwise it asks the handlers from
 * AddTypeHandler in order, and throws if none serves the type. Whatever Create returns is stored,
 * so later requests for that type get the same instance and never reach Create or the handlers
 * again.
 */
namespace Obravel.ByteParser.DataTypes
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Obravel.ByteParser.DataTypes.Generic;
    using Obravel.ByteParser.Types;

    /// <summary>
    /// Hands out the one data type for each .NET type, made once and reused.
    /// </summary>
    public static class BaseLibrary
    {
        /// <summary>
        /// The static constructor also puts these four in the dictionary, so BaseLibrary.Int and
        /// GetValue&lt;int&gt;() give the same instance.
        /// </summary>
        public static readonly ByteDataType Byte = new ByteDataType();
        public static readonly UShortDataType UShort = new UShortDataType();
        public static readonly IntDataType Int = new IntDataType();
        public static readonly ShortDataType Short = new ShortDataType();

        /// <summary>
        /// Keyed by the type each data type serves; entries are only added, never replaced or
        /// removed. It is also the lock object for the handler list.
        /// </summary>
        private static readonly Dictionary<Type, BaseDataType> DataTypes = new Dictionary<Type, BaseDataType>();
        private static readonly List<TryCreateTypeHandler> TypeHandlers = new List<TryCreateTypeHandler>();

        /// <summary>
        /// Element types come before the arrays, whose constructors look them up.
        /// </summary>
        static BaseLibrary()
        {
            Add(Byte);
            Add(UShort);
            Add(Int);
            Add(Short);
            Add(new BooleanDataType());
            Add(new SByteDataType());
            Add(new UIntDataType());
            Add(new LongDataType());
            Add(new ULongDataType());
            Add(new FloatDataType());
            Add(new DoubleDataType());
            Add(new StringDataType());
            Add(new GuidDataType());
            Add(new ColorDataType());
            Add(new DateDataType());
            Add(new ImageDataType());

            Add(new NullableBooleanDataType());
            Add(new NullableByteDataType());
            Add(new NullableSByteDataType());
            Add(new NullableShortDataType());
            Add(new NullableUShortDataType());
            Add(new NullableIntDataType());
            Add(new NullableUIntDataType());
            Add(new NullableLongDataType());
            Add(new NullableULongDataType());
            Add(new NullableFloatDataType());
            Add(new NullableDoubleDataType());
            Add(new NullableGuidDataType());
            Add(new NullableColorDataType());
            Add(new NullableDateDataType());
            Add(new NullableImageDataType());

            Add(new BooleanArrayDataType());
            Add(new ByteArrayDataType());
            Add(new SByteArrayDataType());
            Add(new ShortArrayDataType());
            Add(new UShortArrayDataType());
            Add(new IntArrayDataType());
            Add(new UIntArrayDataType());
            Add(new LongArrayDataType());
            Add(new ULongArrayDataType());
            Add(new FloatArrayDataType());
            Add(new DoubleArrayDataType());
            Add(new StringArrayDataType());
            Add(new GuidArrayDataType());
            Add(new ColorArrayDataType());
            Add(new DateArrayDataType());
            Add(new ImageArrayDataType());

            Add(new BooleanArray2DDataType());
            Add(new ByteArray2DDataType());
            Add(new SByteArray2DDataType());
            Add(new ShortArray2DDataType());
            Add(new UShortArray2DDataType());
            Add(new IntArray2DDataType());
            Add(new UIntArray2DDataType());
            Add(new LongArray2DDataType());
            Add(new ULongArray2DDataType());
            Add(new FloatArray2DDataType());
            Add(new DoubleArray2DDataType());
            Add(new StringArray2DDataType());
            Add(new GuidArray2DDataType());
        }

        private static void Add(BaseDataType dataType)
        {
            // Dictionary.Add throws on a key already present, so two built-in data types serving
            // the same source type would make the static constructor fail.
            DataTypes.Add(dataType.GetSourceType, dataType);
        }

        /// <summary>
        /// Asked, in the order added, for a type that BaseLibrary has no data type or rule for.
        /// </summary>
        public static void AddTypeHandler(TryCreateTypeHandler handler)
        {
            // Taking the same lock as GetValue keeps the list from changing while Create walks it.
            // A handler added after a type is cached is never asked about that type.
            lock (DataTypes)
            {
                TypeHandlers.Add(handler);
            }
        }

        public static BaseDataType<T> GetValue<T>()
        {
            // The cast needs the data type stored for T to be a BaseDataType<T>; a handler that
            // returns another kind for T makes it throw InvalidCastException.
            return (BaseDataType<T>)GetValue(typeof(T));
        }

        public static BaseDataType GetValue(Type type)
        {
            lock (DataTypes)
            {
                BaseDataType dataType;
                // Lookup, creation and storing happen under one lock, so concurrent first requests
                // for a type create it once. If Create throws, nothing is stored, and the next
                // request tries again.
                if (!DataTypes.TryGetValue(type, out dataType))
                {
                    dataType = Create(type);
                    DataTypes.Add(type, dataType);
                }

                return dataType;
            }
        }

        private static BaseDataType Create(Type type)
        {
            // Arrays are served by the table alone; those without an array data type go to the
            // handlers.
            Type generic = null;
            // Arrays implement IList, so without the IsArray test an array with no table entry
            // would get a list data type. The checks run in order, so a type that is both IList
            // and IDictionary is treated as a list.
            if (!type.IsArray && typeof(IList).IsAssignableFrom(type))
            {
                generic = typeof(ListDataType<>);
            }
            else if (typeof(IDictionary).IsAssignableFrom(type))
            {
                generic = typeof(DictionaryDataType<>);
            }
            else if (typeof(IRange).IsAssignableFrom(type))
            {
                generic = typeof(RangeDataType<>);
            }
            else if (typeof(IVector2).IsAssignableFrom(type))
            {
                generic = typeof(Vector2DataType<>);
            }
            else if (typeof(IBaseDTO).IsAssignableFrom(type))
            {
                // Structs get their own data type. DtoTests shows that it writes values without a
                // mask and refuses properties that are not required.
                generic = type.IsValueType ? typeof(IBaseDTOValueDataType<>) : typeof(IBaseDTODataType<>);
            }

            if (generic != null)
            {
                // The generic is closed over the requested type itself, so List<int> gives
                // ListDataType<List<int>>. Activator needs that type to have a public
                // parameterless constructor.
                return (BaseDataType)Activator.CreateInstance(generic.MakeGenericType(type));
            }

            foreach (var handler in TypeHandlers)
            {
                BaseDataType dataType;
                if (handler(type, out dataType))
                {
                    return dataType;
                }
            }

            throw new Exception(string.Format("Type: '{0}' has no data type.", type));
        }
    }
}
