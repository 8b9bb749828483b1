namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to short elements through short[row, column].
    /// </summary>
    public class ShortArray2DDataType : Array2DDataType<short, short[,]>
    {
        protected override short[,] Create(int row, int column)
        {
            return new short[row, column];
        }
    }
}
