/*
 * Checks how arrays, 2D arrays, lists, dictionaries, ranges and points compare and how they go to
 * bytes and text and back, using BaseLibrary and the ToBytes, ToDataType, ToViewString and
 * ToEditString extensions. It also checks how the size prefix is written and read. Some tests
 * build a generic data type by hand with its element types named, and expect the same bytes and
 * results as the one BaseLibrary creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Obravel.ByteParser.DataTypes;
using Obravel.ByteParser.DataTypes.Generic;
using Obravel.ByteParser.Types;
using Xunit;

public class CollectionTests
{
    [Fact]
    public void ChangeDetectionComparesElementByElement()
    {
        Assert.False(BaseLibrary.GetValue<int>().IsObjectsChanged(3, 3));
        Assert.True(BaseLibrary.GetValue<int>().IsObjectsChanged(3, 4));
        // String arrays are compared element by element and case-sensitively, and an array against
        // null counts as changed.
        var arrays = BaseLibrary.GetValue<string[]>();
        Assert.False(arrays.IsObjectsChanged(new[] { "a", "b" }, new[] { "a", "b" }));
        Assert.True(arrays.IsObjectsChanged(new[] { "a", "b" }, new[] { "a", "B" }));
        Assert.True(arrays.IsObjectsChanged(new[] { "a" }, null));
        var arrays2D = BaseLibrary.GetValue<int[,]>();
        Assert.False(arrays2D.IsObjectsChanged(new[,] { { 1, 2 } }, new[,] { { 1, 2 } }));
        // The same elements in another shape, one row of two against two rows of one, count as
        // changed.
        Assert.True(arrays2D.IsObjectsChanged(new[,] { { 1, 2 } }, new[,] { { 1 }, { 2 } }));
        var lists = BaseLibrary.GetValue<List<int>>();
        Assert.False(lists.IsObjectsChanged(new List<int> { 1, 2 }, new List<int> { 1, 2 }));
        // Lists compare in order, so the same elements swapped are a change; an empty list against
        // null is also a change.
        Assert.True(lists.IsObjectsChanged(new List<int> { 1, 2 }, new List<int> { 2, 1 }));
        Assert.True(lists.IsObjectsChanged(new List<int>(), null));
        var dictionaries = BaseLibrary.GetValue<Dictionary<string, int>>();
        Assert.False(dictionaries.IsObjectsChanged(new Dictionary<string, int> { { "a", 1 } }, new Dictionary<string, int> { { "a", 1 } }));
        Assert.True(dictionaries.IsObjectsChanged(new Dictionary<string, int> { { "a", 1 } }, new Dictionary<string, int> { { "b", 1 } }));
        Assert.True(dictionaries.IsObjectsChanged(new Dictionary<string, int> { { "a", 1 } }, new Dictionary<string, int> { { "a", 2 } }));
        var ranges = BaseLibrary.GetValue<Range<int>>();
        Assert.False(ranges.IsObjectsChanged(new Range<int>(1, 2), new Range<int>(1, 2)));
        Assert.True(ranges.IsObjectsChanged(new Range<int>(1, 2), new Range<int>(1, 3)));
        // A range data type built by hand with its element data type named compares the same way
        // as the one from BaseLibrary.
        Assert.False(new RangeDataType<LongDataType, long>().IsObjectsChanged(new Range<long>(1, 2), new Range<long>(1, 2)));
    }

    [Fact]
    public void ArraysGoToBytesAndTextAndBack()
    {
        var ints = new[] { 1, -2, 300 };
        // The expected bytes start with the count in two little-endian bytes, 3 then 0, not the
        // marker form from SizePrefixTakesTheSmallestWidth. Each int then takes four little-endian
        // bytes: 300 is 0x012C, written 2C 01 00 00, and -2 is FE FF FF FF.
        Assert.Equal(new byte[] { 3, 0, 1, 0, 0, 0, 0xFE, 0xFF, 0xFF, 0xFF, 0x2C, 1, 0, 0 }, ints.ToBytes());
        Assert.Equal(ints, ints.ToBytes().ToDataType<int[]>());
        Assert.Equal(new ushort[] { 1, 65535 }, new ushort[] { 1, 65535 }.ToBytes().ToDataType<ushort[]>());
        Assert.Equal(new[] { "x", "" }, new[] { "x", "" }.ToBytes().ToDataType<string[]>());
        // A byte array uses the same two-byte count, so two elements give 2, 0 ahead of the data.
        Assert.Equal(new byte[] { 2, 0, 9, 8 }, new byte[] { 9, 8 }.ToBytes());
        Assert.Equal(new byte[] { 9, 8 }, new byte[] { 2, 0, 9, 8 }.ToDataType<byte[]>());

        Assert.Equal("1,-2,300", ints.ToViewString());
        Assert.Equal(ints, BaseLibrary.GetValue<int[]>().Parse(ints.ToEditString()));
        // An empty item between commas is skipped, so three items give two ints.
        Assert.Equal(new[] { 1, 2 }, BaseLibrary.GetValue<int[]>().Parse("1,,2"));
    }

    [Fact]
    public void GuidArrayGoesToBytesAndTextAndBack()
    {
        var guids = new[] { Guid.NewGuid(), Guid.NewGuid() };
        Assert.Equal(guids, guids.ToBytes().ToDataType<Guid[]>());
        Assert.Equal(guids, BaseLibrary.GetValue<Guid[]>().Parse(guids.ToEditString()));
    }

    [Fact]
    public void TwoDimensionalArraysGoToBytesAndRowsOfText()
    {
        var grid = new[,] { { 1, 2, 3 }, { 4, 5, 6 } };
        Assert.Equal(grid, grid.ToBytes().ToDataType<int[,]>());
        string text = grid.ToViewString();
        // The view text puts each row on its own line with Environment.NewLine and commas between
        // columns, and Parse reads that form back.
        Assert.Equal("1,2,3" + Environment.NewLine + "4,5,6", text);
        var dataType = BaseLibrary.GetValue<int[,]>();
        Assert.Equal(grid, dataType.Parse(text));
        Assert.Equal(grid, dataType.Parse(grid.ToEditString()));
        // A second row of two values in a three-column grid is refused, and the message names the
        // count of 2 it found.
        var error = Assert.Throws<Exception>(() => dataType.Parse("1,2,3\n4,5"));
        Assert.Contains("column count = 2", error.Message);
    }

    [Fact]
    public void ListsGoToBytesAndTextAndBack()
    {
        var list = new List<string> { "a", "bc" };
        Assert.Equal(list, list.ToBytes().ToDataType<List<string>>());
        Assert.Equal(list, BaseLibrary.GetValue<List<string>>().Parse(list.ToEditString()));
        Assert.Equal("a,bc", list.ToViewString());

        var explicitType = new ListDataType<int, IntDataType>();
        var ints = new List<int> { 7, 8 };
        // The generic ToBytes and ToDataType overloads take the data type explicitly. Their bytes
        // must match those from the data type BaseLibrary makes for List<int>.
        byte[] bytes = ints.ToBytes<ListDataType<int, IntDataType>, List<int>>(explicitType);
        Assert.Equal(ints.ToBytes(), bytes);
        Assert.Equal(ints, bytes.ToDataType<ListDataType<int, IntDataType>, List<int>>(explicitType));
        // Besides the comma form of the view text, lines split by CR LF also parse as list items.
        Assert.Equal(ints, explicitType.Parse("7\r\n8"));
    }

    [Fact]
    public void DictionariesGoToBytesAndKeyValueLinesAndBack()
    {
        var dictionary = new Dictionary<string, int> { { "a", 1 }, { "b", 2 } };
        Assert.Equal(dictionary, dictionary.ToBytes().ToDataType<Dictionary<string, int>>());
        // Every pair ends with CR LF in the view text, the last one too.
        Assert.Equal("a:1\r\nb:2\r\n", dictionary.ToViewString());
        // Parsing drops the line with no value and keeps the first value for the repeated key a,
        // so the result is a:1 and b:2.
        Assert.Equal(dictionary, BaseLibrary.GetValue<Dictionary<string, int>>().Parse("a:1\nb:2\nc:\na:3"));

        var explicitType = new DictionaryDataType<StringDataType, IntDataType, string, int>();
        Assert.Equal(dictionary, dictionary.ToBytes().ToDataType<DictionaryDataType<StringDataType, IntDataType, string, int>, Dictionary<string, int>>(explicitType));
        Assert.Equal(dictionary, explicitType.Parse("a:1\r\nb:2\r\nb:5"));
    }

    [Fact]
    public void ARepeatedKeyInTheDataKeepsItsFirstValue()
    {
        // Size 2, then "k" 1 and "k" 2.
        var bytes = new byte[] { 1, 2, 1, (byte)'k', 1, 0, 0, 0, 1, (byte)'k', 2, 0, 0, 0 };
        Assert.Equal(new Dictionary<string, int> { { "k", 1 } }, bytes.ToDataType<Dictionary<string, int>>());
        var explicitType = new DictionaryDataType<StringDataType, IntDataType, string, int>();
        Assert.Equal(new Dictionary<string, int> { { "k", 1 } }, bytes.ToDataType<DictionaryDataType<StringDataType, IntDataType, string, int>, Dictionary<string, int>>(explicitType));
    }

    [Fact]
    public void RangesAndPointsGoToBytesAndTextAndBack()
    {
        var range = new Range<int>(3, 7);
        var back = range.ToBytes().ToDataType<Range<int>>();
        Assert.Equal(3, back.From);
        Assert.Equal(7, back.To);
        // The range's edit text parses back, and its ToString shows From:To.
        Assert.Equal("3:7", BaseLibrary.GetValue<Range<int>>().Parse(range.ToEditString()).ToString());
        var point = new Vector2<float>(1, -2);
        Assert.Equal(point, point.ToBytes().ToDataType<Vector2<float>>());
        Assert.Equal(point, BaseLibrary.GetValue<Vector2<float>>().Parse("1:-2"));

        var explicitType = new RangeDataType<LongDataType, long>();
        var longs = new Range<long>(-1, 5);
        byte[] bytes = longs.ToBytes<RangeDataType<LongDataType, long>, Range<long>>(explicitType);
        Assert.Equal(longs.ToBytes(), bytes);
        Assert.Equal("-1:5", bytes.ToDataType<RangeDataType<LongDataType, long>, Range<long>>(explicitType).ToString());
        Assert.Equal("4:0", explicitType.Parse("4").ToString());
    }

    [Fact]
    public void RangeAndPointWithOnePartTakeTheElementDefault()
    {
        Assert.Equal("3:0", BaseLibrary.GetValue<Range<int>>().Parse("3").ToString());
        // A leading empty part is skipped, so ":7" gives From 7, not To 7.
        Assert.Equal("7:0", BaseLibrary.GetValue<Range<int>>().Parse(":7").ToString());
        Assert.Equal(new Vector2<float>(3, 0), BaseLibrary.GetValue<Vector2<float>>().Parse("3"));
    }

    [Theory]
    [InlineData(255, new byte[] { 1, 255 })]
    [InlineData(256, new byte[] { 2, 0, 1 })]
    [InlineData(65535, new byte[] { 2, 255, 255 })]
    [InlineData(65536, new byte[] { 4, 0, 0, 1, 0 })]
    public void SizePrefixTakesTheSmallestWidth(int size, byte[] expected)
    {
        var stream = new MemoryStream();
        using (var writer = new BinaryWriter(stream))
        {
            // Disposing the writer flushes it and closes the stream; MemoryStream.ToArray still
            // works after that.
            DataTypesSize.WriteSize(writer, size);
        }

        // Each case is a marker byte giving the width, 1, 2 or 4, then the size in that width,
        // little-endian. For example, 256 is 2 followed by 00 01.
        Assert.Equal(expected, stream.ToArray());
        Assert.Equal(size, DataTypesSize.ReadSize(new BinaryReader(new MemoryStream(expected))));
    }

    [Fact]
    public void AnUnknownSizeMarkerReadsAsZero()
    {
        var reader = new BinaryReader(new MemoryStream(new byte[] { 3, 9, 9, 9 }));
        Assert.Equal(0, DataTypesSize.ReadSize(reader));
        // Only the marker byte is consumed; the three bytes after it stay unread.
        Assert.Equal(1, reader.BaseStream.Position);
    }
}
