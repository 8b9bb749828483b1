/*
 * Abstract nullable base whose second type argument must be a struct implementing IConvertible. It
 * adds no members.
 */
using System;
using Obravel.Extentions;

namespace Obravel.ByteParser.DataTypes.Nullable
{
    public abstract class NullableEnumBaseDataType<T, TR> : BaseNullableDataType<T, TR> where TR : struct, IConvertible
    {
        protected NullableEnumBaseDataType()
        {
            
        }
    }
}
