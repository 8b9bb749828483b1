namespace Obravel.ByteParser.DataTypes
{
    using Obravel.ByteParser.Types;
    /// <summary>
    /// Binds the list codec to ColorType elements, which are read and written one at a time.
    /// </summary>
    public class ColorArrayDataType : BaseArrayDataType<ColorType, ColorType[]>
    {
        protected override ColorType[] Create(ushort count)
        {
            return new ColorType[count];
        }
    }
}
