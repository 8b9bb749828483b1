namespace Obravel.ByteParser.Types
{
    using System.Globalization;

    /// <summary>
    /// Wraps a colour as its int value. ToString writes it as invariant digits, so the string
    /// constructor can read that text back.
    /// </summary>
    public struct ColorType
    {
        public int Color { get; private set; }

        public ColorType(string colorStr)
            : this()
        {
            this.Color = int.Parse(colorStr, CultureInfo.InvariantCulture);
        }

        public ColorType(int color)
            : this()
        {
            this.Color = color;
        }

        public override string ToString()
        {
            return this.Color.ToString(CultureInfo.InvariantCulture);
        }
    }
}
