namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to long elements through long[row, column].
    /// </summary>
    public class LongArray2DDataType : Array2DDataType<long, long[,]>
    {
        protected override long[,] Create(int row, int column)
        {
            return new long[row, column];
        }
    }
}
