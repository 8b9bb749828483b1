/*
 * Supplies default(T), such as 0 or false, as its subclasses' default object.
 */
namespace Obravel.ByteParser.DataTypes
{
    public abstract class ValueDataType<T> : BaseDataType<T>
    {
        protected override T DefaultObject
        {
            get { return default(T); }
        }
    }
}
