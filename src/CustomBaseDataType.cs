/*
 * Fixes the type-code enum to DataType, so subclasses only choose the value type T.
 */
namespace Obravel.ByteParser.DataTypes
{
    public abstract class CustomBaseDataType<T> : BaseDataType<T, DataType>
    {
    }
}
