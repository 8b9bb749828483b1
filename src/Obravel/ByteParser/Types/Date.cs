/*
 * Keeps a calendar date as separate day, month and year numbers with no range checks, and
 * round-trips it through invariant-culture "dd.MM.yyyy" text.
 */
namespace Obravel.ByteParser.Types
{
    using System.Globalization;

    /// <summary>
    /// A calendar date as day, month and year. ToString writes "dd.MM.yyyy", the text the string
    /// constructor reads back.
    /// </summary>
    public struct Date
    {
        public byte Day { get; private set; }
        public byte Month { get; private set; }
        public short Year { get; private set; }

        public Date(byte day, byte month, short year)
            : this()
        {
            this.Day = day;
            this.Month = month;
            this.Year = year;
        }

        public Date(string dateStr)
            : this()
        {
            // Fewer than three dot-separated parts throws and extra parts are ignored; "5.3.2024"
            // gives Day 5, Month 3, Year 2024.
            var parts = dateStr.Split('.');
            this.Day = byte.Parse(parts[0], CultureInfo.InvariantCulture);
            this.Month = byte.Parse(parts[1], CultureInfo.InvariantCulture);
            this.Year = short.Parse(parts[2], CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            // Zero-pads each field, so Day 5, Month 3, Year 24 becomes "05.03.0024", which the
            // string constructor parses back unchanged.
            return string.Format(CultureInfo.InvariantCulture, "{0:00}.{1:00}.{2:0000}", this.Day, this.Month, this.Year);
        }
    }
}
