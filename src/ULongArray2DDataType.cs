namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to ulong elements through ulong[row, column].
    /// </summary>
    public class ULongArray2DDataType : Array2DDataType<ulong, ulong[,]>
    {
        protected override ulong[,] Create(int row, int column)
        {
            return new ulong[row, column];
        }
    }
}
