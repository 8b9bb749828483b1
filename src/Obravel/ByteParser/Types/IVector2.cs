/*
 * A two-coordinate value set by Init and read back as Xpoint and Ypoint.
 */
namespace Obravel.ByteParser.Types
{
    public interface IVector2
    {
        object Xpoint { get; }

        object Ypoint { get; }

        void Init(object from, object to);
    }
}
