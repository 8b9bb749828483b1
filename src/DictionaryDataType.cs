/*
 * Serialises dictionaries as a count followed by alternating keys and values, and prints them as
 * one key:value pair per line. The key and value codecs are looked up on first use from T's first
 * and second generic arguments, so T must be a generic type whose parameters are the key type then
 * the value type. Both reading and parsing keep the first occurrence of a repeated key and drop
 * later ones.
 */
namespace Obravel.ByteParser.DataTypes
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;
 
    public class DictionaryDataType<T> : BaseCollectionDataType<T> where T : IDictionary, new()
    {
        private BaseDataType _keyDataType;
        private BaseDataType _valueDataType;
 
        protected override string ToViewStringSeparator { get { return "\r\n"; } }
        protected override string ToEditStringSeparator { get { return "\r\n"; } }

        private BaseDataType KeyDataType
        {
            // For Dictionary<int, string>, argument 0 gives the int codec for keys and argument 1
            // the string codec for values.
            get { return _keyDataType ?? (this._keyDataType = BaseLibrary.GetValue(typeof(T).GetGenericArguments()[0])); }
        }
        
        private BaseDataType ValueDataType
        {
            get { return _valueDataType ?? (this._valueDataType = BaseLibrary.GetValue(typeof(T).GetGenericArguments()[1])); }
        }

        protected override T DefaultObject
        {
            get { return new T(); }
        }
        
        protected override T Read(BinaryReader reader)
        {
            int count = DataTypesSize.ReadSize(reader);
 
            var res = new T();
            for (int i = 0; i < count; i++)
            {
                var key = this.KeyDataType.ToObject(reader);
                var value = this.ValueDataType.ToObject(reader);
                // The value is read even for a duplicate key, so the reader stays aligned for the
                // next pair.
                if (!res.Contains(key))
                {
                    res.Add(key, value);
                }
            }

            return res;
        }
     
        public override void WriteData(BinaryWriter writer, T data)
        {
            if (data == null)
            {
                DataTypesSize.WriteSize(writer, 0);
                return;
            }

            // Each key is written immediately before its value, matching the order in which Read
            // consumes them.
            DataTypesSize.WriteSize(writer, data.Count);
            foreach (var key in data.Keys)
            {
                this.KeyDataType.ToByteArray(writer, key);
                this.ValueDataType.ToByteArray(writer, data[key]);
            }
        }
    
        public override bool IsObjectsChanged(T oldObj, T newObj)
        {
            if (oldObj == null && newObj == null)
            {
                return false;
            }

            if (oldObj != null && newObj == null)
            {
                return true;
            }

            if (oldObj == null && newObj != null)
            {
                return true;
            }

            // With equal counts, every old key being found in the new dictionary means both hold
            // the same key set, so checking keys in one direction is enough.
            if (oldObj.Count != newObj.Count)
            {
                return true;
            }
            
            foreach (var key in oldObj.Keys)
            {
                if (!newObj.Contains(key))
                {
                    return true;
                }

                if (this.ValueDataType.IsObjectsChanged(oldObj[key], newObj[key]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each pair ends with the separator, so the output has a trailing line break; {1:"a",
        /// 2:"b"} gives "1:a", a line break, "2:b", a line break.
        /// </summary>
        protected override string ToCustomString(T data, string separator)
        {
            if( data == null || data.Count <= 0)
            {
                return string.Empty;
            }
            
            var str = new StringBuilder();
            foreach (var key in data.Keys)
            {
                str.AppendFormat("{0}:{1}{2}", this.KeyDataType.ToViewString(key), this.ValueDataType.ToViewString(data[key]), separator);
            }

            return str.ToString();
        }
    
        public override T CustomParse(string value)
        {
            var lines = value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var dic = new T();

            foreach (var line in lines)
            {
                // Empty pieces are dropped and only the first two are used, so "a:b:c" maps a to
                // b, while ":b" or a line without a colon is skipped.
                var keyValues = line.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (keyValues.Length < 2) { continue; }
                var key = this.KeyDataType.Parse(keyValues[0]);

                if (!dic.Contains(key))
                {
                    dic.Add(key, this.ValueDataType.Parse(keyValues[1]));
                }
            }

            return dic;
        }
    }
}
