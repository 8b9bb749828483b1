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

    public struct Point : IBaseDTO
    {
        [DataMember(Order = 0, IsRequired = true)]
        public int X { get; set; }

        [DataMember(Order = 1, IsRequired = true)]
        public string Label { get; set; }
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
}
