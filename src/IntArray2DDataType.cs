namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to int elements through int[row, column].
    /// </summary>
    public class IntArray2DDataType : Array2DDataType<int, int[,]>
    {
        protected override int[,] Create(int row, int column)
        {
            return new int[row, column];
        }
    }
}
