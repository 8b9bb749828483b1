/*
 * Checks single values through bytes and back, for the built-in types and for Color, Date and
 * Image, and also by Type through the non-generic calls. It covers the edit, view and parse text
 * rules, Validate, change detection and nullables. It also checks what reading gives when the data
 * ends early or a read throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Obravel.ByteParser.DataTypes;
using Obravel.ByteParser.Types;
using Xunit;

public class SimpleValueTests
{
    [Fact]
    public void SimpleValuesGoToBytesAndBack()
    {
        var guid = Guid.NewGuid();
        Assert.Equal(guid, guid.ToBytes().ToDataType<Guid>());
        Assert.Equal(-5L, (-5L).ToBytes().ToDataType<long>());
        Assert.Equal("héllo", "héllo".ToBytes().ToDataType<string>());
        Assert.True(true.ToBytes().ToDataType<bool>());

        byte[] bytes = ((object)(short)-300).ToBytes(typeof(short));
        // As a short, -300 is 0xFED4, written low byte first.
        Assert.Equal(new byte[] { 0xD4, 0xFE }, bytes);
        using (var reader = new BinaryReader(new MemoryStream(bytes)))
        {
            Assert.Equal((short)-300, Methods.ToObject(typeof(short), reader));
        }
    }

    [Fact]
    public void TextFormsFollowEachTypesRules()
    {
        var booleans = BaseLibrary.GetValue<bool>();
        Assert.Equal("1", true.ToEditString());
        // Edit text writes a bool as 1, while view text gives True.
        Assert.Equal("True", true.ToViewString());
        Assert.Equal(true, booleans.Parse("1"));
        // "-" parses to each type's default; for string that default is the empty string, not
        // null.
        Assert.Equal(false, booleans.Parse("-"));
        Assert.Equal(0, BaseLibrary.GetValue<int>().Parse("-"));
        Assert.Equal(42, BaseLibrary.GetValue<int>().Parse("42"));
        Assert.Equal("", BaseLibrary.GetValue<string>().Parse("-"));

        Assert.True(BaseLibrary.GetValue<int>().Validate(5));
        // The int data type does not accept a boxed long, even though the number fits.
        Assert.False(BaseLibrary.GetValue<int>().Validate(5L));
        Assert.False(BaseLibrary.GetValue<string>().Validate(null));

        var strings = BaseLibrary.GetValue<string>();
        Assert.True(strings.IsObjectsChanged("a", "A"));
        Assert.False(strings.IsObjectsChanged(null, null));
        Assert.True(strings.IsObjectsChanged(null, ""));
    }

    [Fact]
    public void ColorDateAndImageGoToBytesAndTextAndBack()
    {
        var color = new ColorType(-16711936);
        var date = new Date(14, 12, 2026);
        var image = new ImageType(7);
        Assert.Equal(color, color.ToBytes().ToDataType<ColorType>());
        Assert.Equal(date, date.ToBytes().ToDataType<Date>());
        Assert.Equal(image, image.ToBytes().ToDataType<ImageType>());
        Assert.Equal(color, BaseLibrary.GetValue<ColorType>().Parse(color.ToEditString()));
        Assert.Equal(date, BaseLibrary.GetValue<Date>().Parse(date.ToEditString()));
        Assert.Equal(image, BaseLibrary.GetValue<ImageType>().Parse(image.ToEditString()));
        Assert.True(BaseLibrary.GetValue<Date>().IsObjectsChanged(date, new Date(14, 12, 2027)));
    }

    [Fact]
    public void NullableWritesItsBaseBytesOrNone()
    {
        // int? writes the same bytes as int, and null writes none, so empty data reads back as
        // null.
        Assert.Equal(5.ToBytes(), ((int?)5).ToBytes());
        Assert.Empty(((Date?)null).ToBytes());
        Assert.Equal(new Date(1, 2, 3), new Date(1, 2, 3).ToBytes().ToDataType<Date?>());
        Assert.Null(new byte[0].ToDataType<Guid?>());
        Assert.Null(BaseLibrary.GetValue<int?>().Parse(""));
        // Parsing empty text gives null; other text parses as the base type.
        Assert.Equal((byte)9, BaseLibrary.GetValue<byte?>().Parse("9"));
    }

    [Fact]
    public void ReadDataOnAnEndedOrShortStreamGivesTheDefault()
    {
        using (var reader = new BinaryReader(new MemoryStream(new byte[] { 7, 0 })))
        {
            // The int needs four bytes and finds only two, so it gives 0. The short read next
            // still gets 7, so the failed read left both bytes unread.
            Assert.Equal(0, reader.ToDataType<int>());
            Assert.Equal((short)7, reader.ToDataType<short>());
            // At the end of the stream, a byte read gives 0.
            Assert.Equal((byte)0, reader.ToDataType<byte>());
        }

        // A DTO mask whose leading bits run past the end of the data.
        Assert.Null(new byte[] { 0xFF }.ToDataType<DtoTests.Item>().Name);
    }

    [Fact]
    public void AnExceptionInsideAReadIsLoggedAndGivesTheDefault()
    {
        var error = new StringWriter();
        var saved = Console.Error;
        // Console.Error is swapped for a local writer and restored in finally, even when the
        // assertion fails.
        Console.SetError(error);
        try
        {
            // A list of 200 elements with no element bytes behind its size.
            Assert.Empty(new byte[] { 1, 200 }.ToDataType<List<int>>());
        }
        finally
        {
            Console.SetError(saved);
        }

        // The logged name is ListDataType`1, the one-parameter generic that BaseLibrary.Create
        // builds for List<int>.
        Assert.Contains("ListDataType`1.ReadData exception", error.ToString());
    }
}
