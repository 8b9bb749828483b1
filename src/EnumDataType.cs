namespace Obravel.ByteParser.DataTypes
{
    using System;
    using Obravel.Extentions;

    /// <summary>
    /// Base for enum codecs: reports a Size of 1 and parses text with the ParseToEnum string
    /// extension.
    /// </summary>
    public abstract class EnumDataType<T> : BaseDataType<T> where T : struct, IConvertible
    {
        public override byte Size { get { return 1; } }
 
        public override T CustomParse(string value)
        {
            return value.ParseToEnum<T>();
        }
    }
}
