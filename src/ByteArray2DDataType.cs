namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to byte elements through byte[row, column].
    /// </summary>
    public class ByteArray2DDataType : Array2DDataType<byte, byte[,]>
    {
        protected override byte[,] Create(int row, int column)
        {
            return new byte[row, column];
        }
    }
}
