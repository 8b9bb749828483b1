using System;
using Obravel.ByteParser.DataTypes;
using Obravel.ByteParser.Types;
using Xunit;

public class CollectionTests
{
    [Fact]
    public void GuidArrayGoesToBytesAndTextAndBack()
    {
        var guids = new[] { Guid.NewGuid(), Guid.NewGuid() };
        Assert.Equal(guids, guids.ToBytes().ToDataType<Guid[]>());
        Assert.Equal(guids, BaseLibrary.GetValue<Guid[]>().Parse(guids.ToEditString()));
    }

    [Fact]
    public void RangeAndPointWithOnePartTakeTheElementDefault()
    {
        var range = (Range<int>)BaseLibrary.GetValue<Range<int>>().Parse("3");
        Assert.Equal("3:0", range.ToString());
        Assert.Equal("7:0", BaseLibrary.GetValue<Range<int>>().Parse(":7").ToString());
        Assert.Equal(new Vector2<float>(3, 0), BaseLibrary.GetValue<Vector2<float>>().Parse("3"));
    }
}
