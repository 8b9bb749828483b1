namespace Obravel.ByteParser.DataTypes
{
    using System;

    /// <summary>
    /// Binds the two-dimensional grid codec to Guid elements through Guid[row, column].
    /// </summary>
    public class GuidArray2DDataType : Array2DDataType<Guid, Guid[,]>
    {
        protected override Guid[,] Create(int row, int column)
        {
            return new Guid[row, column];
        }
    }
}
