namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to string elements through string[row, column].
    /// </summary>
    public class StringArray2DDataType : Array2DDataType<string, string[,]>
    {
        protected override string[,] Create(int row, int column)
        {
            return new string[row, column];
        }
    }
}
