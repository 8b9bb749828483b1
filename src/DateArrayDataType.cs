namespace Obravel.ByteParser.DataTypes
{
    using Obravel.ByteParser.Types;
    /// <summary>
    /// Only supplies the date storage; each element uses the date type's own format.
    /// </summary>
    public class DateArrayDataType : BaseArrayDataType<Date, Date[]>
    {
        protected override Date[] Create(ushort count)
        {
            return new Date[count];
        }
    }
}
