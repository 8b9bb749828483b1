/*
 * Small value holders used as codec elements. ImageType wraps an integer image id and gives it an
 * invariant-culture text form. Range<T> holds a from/to pair and Vector2<T> an x/y pair; both
 * print as "a:b", expose untyped copies of their values, and have an Init that sets both values
 * from objects.
 */
namespace Obravel.ByteParser.Types
{
    using System;
    using System.Globalization;
    using Obravel.Extentions.Attributes;
 
    public struct ImageType
    {
        public int ImageId { get; private set; }
 
        public ImageType(string imageStr)
            : this()
        {
            this.Set(imageStr);
        }
 
        private void Set(string imageStr)
        {
            // int.Parse reads the invariant digits ToString writes and throws on null, empty or
            // non-numeric text, or on values outside the int range.
            this.ImageId = int.Parse(imageStr, CultureInfo.InvariantCulture);
        }
 
        public ImageType(int imgId)
            : this()
        {
            this.ImageId = imgId;
        }
 
        /// <summary>
        /// Round-trips with the string constructor: id 42 prints "42", and "42" parses back to 42.
        /// </summary>
        public override string ToString()
        {
            return this.ImageId.ToString(CultureInfo.InvariantCulture);
        }
    }
 
    public class Range<T> : IRange
    {
        public T From { get; private set; }
        public T To { get; private set; }
 
        public Range()
        {
 
        }
 
        public Range(T from, T to)
        {
            this.From = from;
            this.To = to;
        }
 
        public override string ToString()
        {
            return string.Format("{0}:{1}", this.From, this.To);
        }
 
        [PropertySkip]
        public object FromO { get { return this.From; } }
        [PropertySkip]
        public object ToO { get { return this.To; } }
 
        /// <summary>
        /// Each object is cast to T, so a value of another type throws InvalidCastException; if
        /// only the second cast fails, From has already been set.
        /// </summary>
        public void Init(object from, object to)
        {
            this.From = (T)from;
            this.To = (T)to;
        }
    }
 
    public struct Vector2<T> : IVector2
    {
        public T Xp { get; private set; }
        public T Yp { get; private set; }
 
        public Vector2(T xp, T yp)
            : this()
        {
            this.Xp = xp;
            this.Yp = yp;
        }
 
        public override string ToString()
        {
            return string.Format("{0}:{1}", this.Xp, this.Yp);
        }
 
        [PropertySkip]
        public object Xpoint { get { return this.Xp; } }
        [PropertySkip]
        public object Ypoint { get { return this.Yp; } }
 
        /// <summary>
        /// Called through IVector2 on a boxed copy, this updates the box, not the variable the box
        /// was made from.
        /// </summary>
        public void Init(object xp, object yp)
        {
            this.Xp = (T)xp;
            this.Yp = (T)yp;
        }
    }
}
