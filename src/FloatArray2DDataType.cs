namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to float elements through float[row, column].
    /// </summary>
    public class FloatArray2DDataType : Array2DDataType<float, float[,]>
    {
        protected override float[,] Create(int row, int column)
        {
            return new float[row, column];
        }
    }
}
