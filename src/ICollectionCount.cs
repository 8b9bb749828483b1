/*
 * Lets an integer data type write and read an int in its own encoding, up to MaxValue.
 */
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public interface ICollectionCount
    {
        byte Size { get; }

        int MaxValue { get; }

        void Write(BinaryWriter writer, int value);

        int ReadNumber(BinaryReader reader);
    }
}
