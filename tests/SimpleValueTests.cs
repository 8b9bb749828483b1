using System;
using Obravel.ByteParser.DataTypes;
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
        Assert.Equal(7u, 7u.ToBytes().ToDataType<uint>());
    }
}
