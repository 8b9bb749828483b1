/*
 * Checks DTO classes and structs marked with DataMember. Class DTOs write a mask of which
 * properties are set, the size of the values, then only those values, while struct DTOs write
 * every property in order. The tests cover round trips through bytes and JSON text, required
 * properties, data written by a type with more properties, masks of many flags, and change
 * detection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Obravel.ByteParser.DataTypes;
using Obravel.ByteParser.Types;
using Xunit;

public class DtoTests
{
    public class Item : IBaseDTO
    {
        [DataMember(Order = 0, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public int Count { get; set; }
    }

    /// <summary>
    /// Adds a property after Item's, so it produces data with more values than Item knows about.
    /// </summary>
    public class ItemV2 : Item
    {
        [DataMember(Order = 2)]
        public long Extra { get; set; }
    }

    public class Order : IBaseDTO
    {
        [DataMember(Order = 0)]
        public Item Main { get; set; }

        [DataMember(Order = 1)]
        public List<Item> Items { get; set; }

        [DataMember(Order = 2)]
        public int? Discount { get; set; }
    }

    public class Blank : IBaseDTO
    {
    }

    public struct Point : IBaseDTO
    {
        [DataMember(Order = 0, IsRequired = true)]
        public int X { get; set; }

        [DataMember(Order = 1, IsRequired = true)]
        public string Label { get; set; }
    }

    public struct LoosePoint : IBaseDTO
    {
        [DataMember(Order = 0, IsRequired = true)]
        public int X { get; set; }

        [DataMember(Order = 1)]
        public int Y { get; set; }
    }

    [Fact]
    public void DtoWritesAMaskASizeAndOnlyItsSetValues()
    {
        // Mask: terminator, Name set, Count at its default left out; size 2; then "a".
        Assert.Equal(new byte[] { 0x02, 1, 2, 1, (byte)'a' }, new Item { Name = "a" }.ToBytes());

        var order = new Order { Main = new Item { Name = "m", Count = 2 }, Items = new List<Item> { new Item { Name = "i" } }, Discount = 5 };
        var back = order.ToBytes().ToDataType<Order>();
        Assert.False(BaseLibrary.GetValue<Order>().IsObjectsChanged(order, back));
        Assert.Equal(2, back.Main.Count);
        Assert.Equal("i", back.Items[0].Name);
        // A null int? is not written, so it reads back as null.
        Assert.Null(new Order().ToBytes().ToDataType<Order>().Discount);

        string json = order.ToViewString();
        // Unlike the bytes, the JSON view also holds properties at their default, such as Count 0.
        Assert.Equal("{\"Main\":{\"Name\":\"m\",\"Count\":2},\"Items\":[{\"Name\":\"i\",\"Count\":0}],\"Discount\":5}", json);
        Assert.False(BaseLibrary.GetValue<Order>().IsObjectsChanged(order, (Order)BaseLibrary.GetValue<Order>().Parse(json)));
    }

    [Fact]
    public void DtoMissingARequiredValueIsRefused()
    {
        var error = Assert.Throws<Exception>(() => new Item { Count = 1 }.ToBytes());
        // Name has IsRequired and is null here, so writing refuses it.
        Assert.Contains("'Name' is required", error.Message);
    }

    [Fact]
    public void DataWithMorePropertiesIsReadByATypeWithFewer()
    {
        var bytes = new ItemV2 { Name = "n", Count = 4, Extra = 9 }.ToBytes();
        var list = new List<byte>(bytes);
        list.AddRange(7.ToBytes());
        using (var reader = new System.IO.BinaryReader(new System.IO.MemoryStream(list.ToArray())))
        {
            var item = reader.ToDataType<Item>();
            Assert.Equal("n", item.Name);
            Assert.Equal(4, item.Count);
            // The int 7 read after Item shows that reading Item consumed all of ItemV2's data, the
            // Extra value included.
            Assert.Equal(7, reader.ToDataType<int>());
        }
    }

    [Fact]
    public void ADtoWithoutDataMembersReadsBackItsOneByte()
    {
        var list = new List<byte>(new Blank().ToBytes());
        list.AddRange(7.ToBytes());
        using (var reader = new System.IO.BinaryReader(new System.IO.MemoryStream(list.ToArray())))
        {
            // Reading consumes only Blank's one byte, leaving the int after it in place.
            Assert.NotNull(reader.ToDataType<Blank>());
            Assert.Equal(7, reader.ToDataType<int>());
        }
    }

    [Theory]
    [InlineData(10, 2)]
    [InlineData(49, 8)]
    [InlineData(60, 9)]
    public void MasksOfManyPropertiesReadBack(int count, int length)
    {
        // WriteMask and ReadMask take any number of flags, not only as many as Item has
        // properties.
        var dataType = BaseLibrary.GetValue<Item>() as IBaseDTODataType<Item>;
        var flags = new bool[count];
        for (int i = 0; i < count; i++)
        {
            // The flags run true, false, true and then repeat, so set and unset bits mix in every
            // byte.
            flags[i] = i % 3 != 1;
        }

        var stream = new System.IO.MemoryStream();
        dataType.WriteMask(new System.IO.BinaryWriter(stream), flags);
        // The lengths show that a byte holds fewer than eight flags: 60 flags take 9 bytes.
        Assert.Equal(length, stream.Length);
        var reader = new System.IO.BinaryReader(new System.IO.MemoryStream(stream.ToArray()));
        var bits = dataType.ReadMask(reader);
        // ReadMask must stop at the mask's end, consuming exactly the bytes written.
        Assert.Equal(length, reader.BaseStream.Position);
        for (int i = 0; i < flags.Length; i++)
        {
            Assert.Equal(flags[i], bits[i]);
        }
    }

    [Fact]
    public void DtoChangeIsDetectedByEveryProperty()
    {
        var items = BaseLibrary.GetValue<Item>();
        Assert.False(items.IsObjectsChanged(new Item { Name = "a", Count = 1 }, new Item { Name = "a", Count = 1 }));
        Assert.True(items.IsObjectsChanged(new Item { Name = "a", Count = 1 }, new Item { Name = "a", Count = 2 }));

        var points = BaseLibrary.GetValue<Point>();
        Assert.False(points.IsObjectsChanged(new Point { X = 1, Label = "p" }, new Point { X = 1, Label = "p" }));
        Assert.True(points.IsObjectsChanged(new Point { X = 1, Label = "p" }, new Point { X = 1, Label = "q" }));
    }

    [Fact]
    public void DtoStructHasAFixedLayoutAndCommaText()
    {
        var point = new Point { X = 1, Label = "p" };
        // The struct bytes have no mask and no size. X takes four little-endian bytes, then Label
        // is written as 1 and 'p', the same form the string "a" takes in the Item test.
        Assert.Equal(new byte[] { 1, 0, 0, 0, 1, (byte)'p' }, point.ToBytes());
        Assert.Equal(point, point.ToBytes().ToDataType<Point>());
        // The text form lists the values in order, split by commas.
        Assert.Equal("1,p", point.ToViewString());
        Assert.Equal(point, BaseLibrary.GetValue<Point>().Parse("1,p"));
    }

    [Fact]
    public void DtoStructWithANonRequiredPropertyIsRefused()
    {
        var error = Assert.Throws<Exception>(() => new LoosePoint { X = 1 }.ToBytes());
        // Every property of a struct DTO must be IsRequired; Y is not, so writing is refused.
        Assert.Contains("Y must be required", error.Message);
    }
}
