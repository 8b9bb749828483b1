/*
 * Speeds up arrays of fixed-size values by copying the whole element block with Buffer.BlockCopy
 * instead of going element by element. The same file declares concrete array codecs for several
 * element types. The block length is the element count times the element codec's Size, so that
 * Size must equal the in-memory width of T. The Guid and ushort codecs derive from
 * BaseArrayDataType directly and keep per-element reading and writing.
 */
namespace Obravel.ByteParser.DataTypes
{
    using System;
    using System.Collections;
    using System.IO;
    
    public abstract class BaseSimpleArrayDataType<T, TA> : BaseArrayDataType<T, TA> where TA : class, IList
    {
        /// <summary>
        /// Reads count times Size bytes in one call and copies them raw into the new array; 3 ints
        /// with a Size of 4 read 12 bytes. ReadBytes may return fewer bytes at the end of the
        /// stream; only those bytes are copied, and the remaining elements stay zero.
        /// </summary>
        protected override TA ReadArray(BinaryReader reader, ushort count)
        {
            var res = this.Create(count) as Array;
            if (res != null)
            {
                var arr = reader.ReadBytes(count * this.ValueDataType.Size);
                Buffer.BlockCopy(arr, 0, res, 0, arr.Length);
                return res as TA;
            }
            else
            {
                return base.ReadArray(reader, count);
            }
        }

        /// <summary>
        /// Writes the raw memory image of the array in the machine's byte order, the same layout
        /// the bulk read copies back. A list that is not an Array is written element by element.
        /// </summary>
        protected override void WriteArray(BinaryWriter writer, TA data)
        {
            var arr = data as Array;
            if (arr != null)
            {
                var bdata = new byte[data.Count * this.ValueDataType.Size];
                Buffer.BlockCopy(arr, 0, bdata, 0, bdata.Length); 
                writer.Write(bdata);
            }
            else
            {
                base.WriteArray(writer, data);
            }
        }
    }
    
    public class DoubleArrayDataType : BaseSimpleArrayDataType<double, double[]>
    {
        protected override double[] Create(ushort count)
        {
            return new double[count];
        }
    }
    public class FloatArrayDataType : BaseSimpleArrayDataType<float, float[]>
    {
        protected override float[] Create(ushort count)
        {
            return new float[count];
        }
    }
    
    public class GuidArrayDataType : BaseArrayDataType<Guid, Guid[]>
    {
        protected override Guid[] Create(ushort count)
        {
            return new Guid[count];
        }
    }
    
    public class IntArrayDataType : BaseSimpleArrayDataType<int, int[]>
    {
        protected override int[] Create(ushort count)
        {
            return new int[count];
        }
    }
 
    public class LongArrayDataType : BaseSimpleArrayDataType<long, long[]>
    {
        protected override long[] Create(ushort count)
        {
            return new long[count];
        }
    }
    
    public class SByteArrayDataType : BaseSimpleArrayDataType<sbyte, sbyte[]>
    {
        protected override sbyte[] Create(ushort count)
        {
            return new sbyte[count];
        }
    }
   
    public class ShortArrayDataType : BaseSimpleArrayDataType<short, short[]>
    {
        protected override short[] Create(ushort count)
        {
            return new short[count];
        }
    }
    
    public class UIntArrayDataType : BaseSimpleArrayDataType<uint, uint[]>
    {
        protected override uint[] Create(ushort count)
        {
            return new uint[count];
        }
    }
   
    public class ULongArrayDataType : BaseSimpleArrayDataType<ulong, ulong[]>
    {
        protected override ulong[] Create(ushort count)
        {
            return new ulong[count];
        }
    }
    
    public class UShortArrayDataType : BaseArrayDataType<ushort, ushort[]>
    {
        protected override ushort[] Create(ushort count)
        {
            return new ushort[count];
        }
    }
}
