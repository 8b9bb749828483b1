/*
 * Lists the type codes that BaseDataType.Type converts to a byte. The values are implicit, running
 * from Bool as 0 to StringArray as 25, so inserting or reordering members shifts every later code.
 */
namespace Obravel.ByteParser
{
    public enum DataType
    {
        Bool,
        Byte,
        SByte,
        Short,
        UShort,
        Int,
        UInt,
        Float,
        Long,
        ULong,
        Double,
        String,
        List,
        Dictionary,

        BooleanArray,
        SByteArray,
        ByteArray,
        ShortArray,
        UShortArray,
        IntArray,
        UIntArray,
        FloatArray,
        LongArray,
        ULongArray,
        DoubleArray,
        StringArray
    }
}
