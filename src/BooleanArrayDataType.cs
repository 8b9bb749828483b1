namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the list codec to bool elements, reading and writing them one by one.
    /// </summary>
    public class BooleanArrayDataType : BaseArrayDataType<bool, bool[]>
    {
        protected override bool[] Create(ushort count)
        {
            return new bool[count];
        }
    }
}
