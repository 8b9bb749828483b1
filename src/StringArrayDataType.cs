namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the list codec to string elements, which are read and written one at a time.
    /// </summary>
    public class StringArrayDataType : BaseArrayDataType<string, string[]>
    {
        protected override string[] Create(ushort count)
        {
            return new string[count];
        }
    }
}
