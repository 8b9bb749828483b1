/*
 * Shows how a type that BaseLibrary cannot serve gets a data type. A handler registered with
 * AddTypeHandler hands back ShadeDataType for the enum, and a type that no rule or handler serves
 * is refused. TicksDataType, a CustomBaseDataType over DateTime, is used directly and reports its
 * code from TypeValue.
 */
using System;
using System.IO;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;
using Xunit;

public class CustomTypeTests
{
    public enum Shade
    {
        Light,
        Dark
    }

    public class ShadeDataType : EnumDataType<Shade>
    {
        protected override Shade DefaultObject
        {
            get { return Shade.Light; }
        }

        protected override Shade Read(BinaryReader reader)
        {
            // Read and WriteData must agree on one byte holding the enum's number, so Dark gives
            // the single byte 1.
            return (Shade)reader.ReadByte();
        }

        public override void WriteData(BinaryWriter writer, Shade data)
        {
            writer.Write((byte)data);
        }
    }

    public class TicksDataType : CustomBaseDataType<DateTime>
    {
        protected override DateTime DefaultObject
        {
            get { return DateTime.MinValue; }
        }

        protected override DataType TypeValue
        {
            get { return DataType.Long; }
        }

        public override byte Size
        {
            get { return 8; }
        }

        protected override DateTime Read(BinaryReader reader)
        {
            return new DateTime(reader.ReadInt64());
        }

        public override void WriteData(BinaryWriter writer, DateTime data)
        {
            writer.Write(data.Ticks);
        }

        public override DateTime CustomParse(string value)
        {
            return new DateTime(long.Parse(value));
        }

        /// <summary>
        /// The edit text is the tick count, the same form that CustomParse reads back.
        /// </summary>
        public override string ToEditString(object data)
        {
            return ((DateTime)data).Ticks.ToString();
        }
    }

    [Fact]
    public void AHandedInDataTypeServesATypeWithoutARule()
    {
        // The handler stays in the static list for the rest of the process and answers false for
        // every other type. ATypeNothingServesIsRefused relies on that if it runs afterwards.
        BaseLibrary.AddTypeHandler((Type type, out BaseDataType dataType) =>
        {
            dataType = type == typeof(Shade) ? new ShadeDataType() : null;
            return dataType != null;
        });

        Assert.Equal(new byte[] { 1 }, Shade.Dark.ToBytes());
        Assert.Equal(Shade.Dark, new byte[] { 1 }.ToDataType<Shade>());
        Assert.Equal(Shade.Dark, BaseLibrary.GetValue<Shade>().Parse("Dark"));
        // Both overloads return the instance cached on the first request.
        Assert.Same(BaseLibrary.GetValue<Shade>(), BaseLibrary.GetValue(typeof(Shade)));
    }

    [Fact]
    public void ATypeNothingServesIsRefused()
    {
        var error = Assert.Throws<Exception>(() => BaseLibrary.GetValue(typeof(TimeSpan)));
        Assert.Contains("System.TimeSpan", error.Message);
    }

    [Fact]
    public void ACustomDataTypeReportsItsCode()
    {
        var dataType = new TicksDataType();
        Assert.Equal((byte)DataType.Long, dataType.Type);

        var stream = new MemoryStream();
        dataType.ToByteArray(new BinaryWriter(stream), new DateTime(5));
        Assert.Equal(new DateTime(5), dataType.ToObject(new BinaryReader(new MemoryStream(stream.ToArray()))));
        // long.Parse alone would throw on "-", yet Parse is expected to give DefaultObject, as "-"
        // gives 0 for int in SimpleValueTests.
        Assert.Equal(DateTime.MinValue, dataType.Parse("-"));
    }
}
