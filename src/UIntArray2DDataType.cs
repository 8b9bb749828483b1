namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to uint elements through uint[row, column].
    /// </summary>
    public class UIntArray2DDataType : Array2DDataType<uint, uint[,]>
    {
        protected override uint[,] Create(int row, int column)
        {
            return new uint[row, column];
        }
    }
}
