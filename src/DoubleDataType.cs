/*
 * Encodes System.Double as the 8 little-endian bytes that BinaryWriter writes, and parses its text
 * form with Double.Parse.
 */
using System;

namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Представляет тип данных для <see cref="Double">System.Double</see>.
    /// </summary>
    public class DoubleDataType : ValueDataType<double>
    {
        #region Override

        /// <summary>
        /// Matches the 8 bytes that ReadDouble consumes and Write(double) emits.
        /// </summary>
        public override byte Size
        {
            get { return 8; }
        }

        protected override double Read(System.IO.BinaryReader reader)
        {
            return reader.ReadDouble();
        }

        public override void WriteData(System.IO.BinaryWriter writer, double data)
        {
            writer.Write(data);
        }

        public override double CustomParse(string value)
        {
            // Parses with the current culture, so the decimal separator depends on the thread's
            // settings.
            return Double.Parse(value);
        }

        #endregion
    }
}
