namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to double elements through double[row, column].
    /// </summary>
    public class DoubleArray2DDataType : Array2DDataType<double, double[,]>
    {
        protected override double[,] Create(int row, int column)
        {
            return new double[row, column];
        }
    }
}
