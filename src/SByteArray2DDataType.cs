namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Binds the two-dimensional grid codec to sbyte elements through sbyte[row, column].
    /// </summary>
    public class SByteArray2DDataType : Array2DDataType<sbyte, sbyte[,]>
    {
        protected override sbyte[,] Create(int row, int column)
        {
            return new sbyte[row, column];
        }
    }
}
