/*
 * Base for collection codecs in which the view and edit text both come from one ToCustomString
 * routine, with only the separator, supplied by each subclass, differing between them.
 */
namespace Obravel.ByteParser.DataTypes
{
    using System.Collections;
 
    public abstract class BaseCollectionDataType<T> : BaseDataType<T> where T : ICollection
    {
        protected abstract string ToViewStringSeparator { get; }
        protected abstract string ToEditStringSeparator { get; }
 
        public override byte Size { get { return 2; } }
 
        public override string ToViewString(T data)
        {
            return this.ToCustomString(data, this.ToViewStringSeparator);
        }
 
        public override string ToEditString(T data)
        {
            return this.ToCustomString(data, this.ToEditStringSeparator);
        }
  
        protected abstract string ToCustomString(T data, string separator);
    }
}
