/*
 * Builds an Order DTO, turns it into bytes and back, and prints the bytes, the values read back,
 * whether anything differs from the original and the JSON view text. It then turns a Date array
 * into edit text and parses that text back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Obravel.ByteParser.DataTypes;
using Obravel.ByteParser.Types;

public class Order : IBaseDTO
{
    [DataMember(Order = 0, IsRequired = true)]
    public string Name { get; set; }

    [DataMember(Order = 1)]
    public List<int> Items { get; set; }

    [DataMember(Order = 2)]
    public double? Discount { get; set; }
}

public static class Program
{
    public static void Main()
    {
        var order = new Order { Name = "desk", Items = new List<int> { 3, 1, 4 }, Discount = 0.5 };

        byte[] bytes = order.ToBytes();
        Order back = bytes.ToDataType<Order>();
        Console.WriteLine("bytes: {0}", BitConverter.ToString(bytes));
        Console.WriteLine("read back: {0}, [{1}], {2}", back.Name, string.Join(",", back.Items), back.Discount);
        Console.WriteLine("changed: {0}", BaseLibrary.GetValue<Order>().IsObjectsChanged(order, back));
        Console.WriteLine("JSON view: {0}", back.ToViewString());

        var dates = new[] { new Date(14, 12, 2026), new Date(1, 1, 2027) };
        string edit = dates.ToEditString();
        // Parse hands back an object, so the result is cast to the array type asked for.
        var parsed = (Date[])BaseLibrary.GetValue<Date[]>().Parse(edit);
        Console.WriteLine("edit text parsed back: {0}", string.Join(" ", parsed));
    }
}
