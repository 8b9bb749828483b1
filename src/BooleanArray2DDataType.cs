namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to bool elements through bool[row, column].
    /// </summary>
    public class BooleanArray2DDataType : Array2DDataType<bool, bool[,]>
    {
        protected override bool[,] Create(int row, int column)
        {
            return new bool[row, column];
        }
    }
}
