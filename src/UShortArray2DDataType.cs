namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to ushort elements through ushort[row, column].
    /// </summary>
    public class UShortArray2DDataType : Array2DDataType<ushort, ushort[,]>
    {
        protected override ushort[,] Create(int row, int column)
        {
            return new ushort[row, column];
        }
    }
}
