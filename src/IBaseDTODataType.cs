/*
 * Encodes a class DTO as a presence mask, a length prefix and the values of its set DataMember
 * properties. WriteData sorts the properties by DataMember Order and marks which of them are set.
 * It writes the mask with WriteMask, serializes the set values into a buffer, and writes the
 * buffer's length through DataTypesSize, followed by the buffer. Read walks the same sorted
 * properties and reads a value only where the mask bit is on. It then moves the stream to the end
 * of the block, so unused bytes are skipped. Both sides must sort the properties the same way,
 * because the mask holds positions, not names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.ByteParser.Types;
using Obravel.Extentions;

namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Представляет тип данных: структура с переменным размером, любые дата классы.
    /// Устанавливаются только те свойства, которые, указаны в методе WriteMask
    /// </summary>
    /// <typeparam name="T">Тип данных для которого предназначен данный тип данных.</typeparam>
    public class IBaseDTODataType<T> : BaseDataType<T> where T : class, IBaseDTO, new()
    {
        #region Override

    	/// <summary>
        /// Размер в bytes
        /// </summary>
        public override byte Size
        {
            // 0 because the encoded length varies with which properties are set.
            get { return 0; }
        }

        protected override T DefaultObject
        {
            get { return new T(); }
        }

        protected override T Read(System.IO.BinaryReader reader)
        {
            var tType = typeof (T);

            var obj = new T();

            var propertyInfos = tType.GetCachedProperties<System.Runtime.Serialization.DataMemberAttribute>();
            if (propertyInfos != null && propertyInfos.Count > 0)
            {
                // Sorting by Order gives the positions WriteData used for the mask bits.
                // Properties with equal Order keep their cached order, because OrderBy is stable.
                propertyInfos = propertyInfos.OrderBy(x => x.AttributeT.Order).ToList();

                var mask = ReadMask(reader);
                int size = DataTypesSize.ReadSize(reader);
                long readStepPosition = reader.BaseStream.Position;

                for (var i = 0; i < propertyInfos.Count; i++)
                {
                    // Если маска для текущего свойства не установленна, значит оно обнуляется
                    // или это свойство было добавлено к коду приложения после того как было
                    // произведено сохранение данных
                    if (i >= mask.Count || mask[i] == false)
                    {
                        // An unset bit on a required property throws, since the stored data cannot
                        // fill it.
                        if (propertyInfos[i].AttributeT.IsRequired)
                        {
                            throw new Exception(string.Format("Type: '{0}', property: '{1}' must have a value.", tType.Name,
                                                              propertyInfos[i].PropertyInfo.Name));
                        }
                    }
                    else
                    {
                        // Only set properties take bytes, so each read consumes the next value in
                        // the block. Unset properties keep what new T() gave them.
                        object o = Methods.ToObject(propertyInfos[i].PropertyInfo.PropertyType, reader);
                        propertyInfos[i].SetValue(obj, o);
                    }
                }

                // Reading past the block end is only logged; the stream stays where the reads left
                // it.
                if (reader.BaseStream.Position > readStepPosition + size)
                {
                    Logger.Log.e("'{0} Read(BinaryReader reader)': 'BinaryReader reader' read more data than the size of data type", tType);
                }
                // Seeking to the block end skips the values whose mask bits lie beyond this type's
                // property count. Setting Position needs a seekable stream.
                if (reader.BaseStream.Position < readStepPosition + size)
                {
                    reader.BaseStream.Position = readStepPosition + size;
                }
            }
            else
            {
                // WriteData gives such a type only the one-byte empty mask.
                ReadMask(reader);
            }

            return obj;
        }

        /// <summary>
        /// Convert object to bytes format for writing in data store.
        /// </summary>
        /// <param name="writer">Writer is out.</param>
        /// <param name="data">Object for convert.</param>
        public override void WriteData(System.IO.BinaryWriter writer, T data)
        {
            // A null object writes no bytes at all, not even a mask.
            if (data == null)
            {
                return;
            }
            Type dataType = typeof(T);

            var propertyInfos = dataType.GetCachedProperties<System.Runtime.Serialization.DataMemberAttribute>();

            if (propertyInfos != null && propertyInfos.Count > 0)
            {

                // One flag per sorted property. The flags become the mask, so each index must
                // match the property's position in Read.
                var isSettedPropertyValue = new bool[propertyInfos.Count];
                var setterPropertyInfos = new List<CachedProperty<System.Runtime.Serialization.DataMemberAttribute>>();

                propertyInfos = propertyInfos.OrderBy(x => x.AttributeT.Order).ToList();

                for (var i = 0; i < propertyInfos.Count; i++)
                {
                    var propertyInfo = propertyInfos[i];
                    var value = propertyInfo.GetValue(data);
                    // Value types are written unless they are optional and hold their default.
                    // Required ones are written even at 0 or false.
                    if (propertyInfo.PropertyInfo.PropertyType.IsValueType)
                    {

                        if (!propertyInfo.AttributeT.IsRequired)
                        {
                            // For a Nullable property, Activator.CreateInstance returns null, so a
                            // null value is left out through this same check.
                            var defVal = Activator.CreateInstance(propertyInfo.PropertyInfo.PropertyType);
                            if (value == null || value.Equals(defVal))
                            {
                                isSettedPropertyValue[i] = false;
                                continue;
                            }
                        }

                    }
                    else
                    {
                        // A null reference is omitted when optional and throws when required.
                        if (value == null)
                        {
                            if (propertyInfo.AttributeT.IsRequired)
                            {
                                throw new Exception(string.Format("Type: '{0}', property: '{1}' is required and must have a value.", dataType.Name,
                                                                  propertyInfo.PropertyInfo.Name));
                            }
                            isSettedPropertyValue[i] = false;
                            continue;
                        }
                    }

                    isSettedPropertyValue[i] = true;
                    setterPropertyInfos.Add(propertyInfo);
                }

                WriteMask(writer, isSettedPropertyValue);
            

                byte[] bytes;
                // Values go to a buffer first so that their total length can be written ahead of
                // them. ToArray still works after the writer has closed the stream.
                using (var ms = new System.IO.MemoryStream())
                {
                    using (var baseWriter = new System.IO.BinaryWriter(ms))
                    {
                        foreach (var propertyInfo in setterPropertyInfos)
                        {
                            var value = propertyInfo.GetValue(data);
                            Type propType = propertyInfo.PropertyInfo.PropertyType;
                            value.ToBytes(propType, baseWriter);
                        }
                    }

                    bytes = ms.ToArray();
                }


                // The prefix lets Read find the block end even when it reads fewer values than
                // were written.
                DataTypesSize.WriteSize(writer, bytes.Length);
                writer.Write(bytes);
            }
            else
            {
                // A type with no DataMember properties gets only the one-byte mask, with no flags
                // and no length prefix.
                WriteMask(writer, null);
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Writes countByte leading 1 bits, a 0, then one bit per flag, padded with 0s. countByte
        /// is Length / 7, which leaves room for the extra bits. Example: 3 flags give countByte 0
        /// and one byte, with bit 0 clear and bits 1 to 3 holding the flags. 10 flags give
        /// countByte 1 and two bytes, with bit 0 set, bit 1 clear and bits 2 to 11 holding the
        /// flags.
        /// </summary>
        public void WriteMask(System.IO.BinaryWriter writer, bool[] propertyHasValues)
        {
            var countByte = (propertyHasValues == null ? 0 : propertyHasValues.Length / 7);
            var bits = new System.Collections.BitArray((countByte + 1)*8); // 1 last byte count float bits

            int index = 0;
            for (var i = 0; i < countByte; i++)
            {
                bits[index] = true;
                index++;
            }

            bits[index] = false;
            index++;


            if (propertyHasValues != null)
            {
                for (var i = 0; i < propertyHasValues.Length; i++)
                {
                    bits[index] = propertyHasValues[i];
                    index++;
                }
            }

            var bytes = new byte[countByte + 1];
            // BitArray.CopyTo places bit i in byte i / 8 at bit position i % 8, least significant
            // first.
            bits.CopyTo(bytes, 0);

            writer.Write(bytes);
        }

        /// <summary>
        /// Reverses WriteMask: it counts leading 1 bits up to the first 0, keeps the rest of that
        /// byte, then reads the mask's remaining bytes. The result can be longer than the property
        /// count, and the padding bits are 0.
        /// </summary>
        public System.Collections.BitArray ReadMask(System.IO.BinaryReader reader)
        {
            byte countByte = 0;
            bool readByte = true;
            System.Collections.BitArray bits = null;
            int index = 0;

            while (readByte)
            {
                var bitArray = new System.Collections.BitArray(new[] { reader.ReadByte() });
                for (var i = 0; i < bitArray.Count; i++)
                {
                    if (bitArray[i])
                    {
                        ++countByte;
                        continue;
                    }

                    readByte = false;

                    // Room for 7 flag bits per mask byte. For 10 flags, countByte 1 gives 14
                    // slots, and this first byte supplies 6 of them after its 1 and 0 bits.
                    bits = new System.Collections.BitArray(7*(countByte + 1));
                    i++;

                    for (; i < bitArray.Count; i++)
                    {
                        bits[index++] = bitArray[i];
                    }
                    break;
                }
            }

            if (countByte > 0)
            {
                // The leading bits may span several bytes, so only the bytes not yet read are read.
                var arr = new System.Collections.BitArray(reader.ReadBytes((bits.Length - index)/8));
                // ReadBytes returns fewer bytes at the end of the stream, and that shows up here
                // as a length mismatch.
                if (arr.Length != (bits.Length - index))
                {
                    throw new Exception(string.Format("Different length, bits.Length={0}, propertyHasValues={1}", arr.Length, (bits.Length - index)));
                }
                int j = 0;
                while (index < bits.Length)
                {
                    bits[index] = arr[j];
                    index++;
                    j++;
                }
            }

            return bits;
        }

        #endregion


        #region Override2

        /// <summary>
        /// Checks changes in objects and returns whether or not this object was changed
        /// </summary>
        public override bool IsObjectsChanged(T oldObj, T newObj)
        {
            return !oldObj.IBaseDTOEquals(newObj);
        }

        public override T CustomParse(string value)
        {
            // The text form is JSON, unlike the comma-separated form that IBaseDTOValueDataType
            // uses.
            return Obravel.Json.Serializer.Deserialize<T>(value);
        }

        public override string ToViewString(T data)
        {
            return Obravel.Json.Serializer.Serialize<T>(data);
        }

        #endregion
    }
}
