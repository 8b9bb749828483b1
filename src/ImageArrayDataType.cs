namespace Obravel.ByteParser.DataTypes
{
    using Obravel.ByteParser.Types;

    /// <summary>
    /// Binds the list codec to ImageType elements, which are read and written one at a time.
    /// </summary>
    public class ImageArrayDataType : BaseArrayDataType<ImageType, ImageType[]>
    {
        protected override ImageType[] Create(ushort count)
        {
            return new ImageType[count];
        }
    }
}
