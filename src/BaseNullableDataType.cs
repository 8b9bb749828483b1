/*
 * Abstract base for data types whose overridden Size always reports zero bytes.
 */
namespace Obravel.ByteParser.DataTypes
{
    public abstract class BaseNullableDataType<T> : BaseDataType<T>
    {
        public override byte Size { get { return 0; } }
    }
}
