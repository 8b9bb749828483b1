/*
 * A two-ended value set by Init and read back as FromO and ToO.
 */
namespace Obravel.ByteParser.Types
{
    public interface IRange
    {
        object FromO { get; }

        object ToO { get; }

        void Init(object from, object to);
    }
}
