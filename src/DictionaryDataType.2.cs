/*
 * Serializes a dictionary as a size prefix followed by alternating key and value records. Each key
 * is handled by a K instance and each value by a V instance, and the dictionary also converts to
 * and from line-based "key:value" text. The two handlers are supplied through the constructor or
 * created with new() on first use, and the same instances serve reading, writing, comparison and
 * text conversion. Read expects keys and values in the exact order WriteData emits them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Obravel.Logger;

namespace Obravel.ByteParser.DataTypes
{
	public class DictionaryDataType<K, V, TK, TV> : BaseCollectionDataType<Dictionary<TK, TV>>
		where K : BaseDataType<TK>, new()
		where V : BaseDataType<TV>, new()
	{
		private K _keyDataType;
		protected override string ToViewStringSeparator
		{
			get { return "\r\n"; }
		}

		protected override string ToEditStringSeparator
		{
			get { return "\r\n"; }
		}

		private K KeyDataType
		{
			// A null constructor argument also falls back to a fresh K here, so the handler is
			// never null once accessed.
			get { return _keyDataType ?? (_keyDataType = new K()); }
		}

		private V _valueDataType;
		private V ValueDataType
		{
			get { return _valueDataType ?? (_valueDataType = new V()); }
		}

		protected override Dictionary<TK, TV> DefaultObject
		{
			get { return new Dictionary<TK, TV>(); }
		}

		public DictionaryDataType()
		{
		}

		public DictionaryDataType(K keyDataType, V valueDataType)
		{
			_keyDataType = keyDataType;
			_valueDataType = valueDataType;
		}

		protected override Dictionary<TK, TV> Read(BinaryReader reader)
		{
			int count = DataTypesSize.ReadSize(reader);
			if (Log.ShouldLog(LogLevel.Verbose))
			{
				Log.d("Read Dictionary count = {0}", count);
			}
			Dictionary<TK, TV> data = new Dictionary<TK, TV>();
			for (int i = 0; i < count; i++)
			{
				TK key = KeyDataType.ReadData(reader);
				// A repeated key keeps its first value, but the duplicate's value is still read so
				// the reader stays positioned on the next key; keys 1,1,2 give two entries.
				if (data.ContainsKey(key))
				{
					ValueDataType.ReadData(reader);
					if (Log.ShouldLog(LogLevel.Verbose))
					{
						Log.d("Read Dictionary key = {0}", key);
					}
				}
				else
				{
					data.Add(key, ValueDataType.ReadData(reader));
				}
			}
			if (Log.ShouldLog(LogLevel.Verbose))
			{
				Log.d("Read Dictionary.count = {0}", data.Count);
			}
			return data;
		}

		public override void WriteData(BinaryWriter writer, Dictionary<TK, TV> data)
		{
			if (data == null)
			{
				// Null is written as a zero count, so it reads back as an empty dictionary rather
				// than null.
				DataTypesSize.WriteSize(writer, 0);
				if (Log.ShouldLog(LogLevel.Verbose))
				{
					Log.d("Write Dictionary count = {0}", 0);
				}
				return;
			}
			if (Log.ShouldLog(LogLevel.Verbose))
			{
				Log.d("Write Dictionary count = {0}", data.Count);
			}
			DataTypesSize.WriteSize(writer, data.Count);
			foreach (KeyValuePair<TK, TV> item in data)
			{
				KeyDataType.WriteData(writer, item.Key);
				ValueDataType.WriteData(writer, item.Value);
			}
		}

		public override bool IsObjectsChanged(Dictionary<TK, TV> oldObj, Dictionary<TK, TV> newObj)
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
			if (oldObj.Count != newObj.Count)
			{
				return true;
			}

			// Keys are matched by the dictionary's own equality and only values go through
			// ValueDataType; equal counts plus every old key present means the key sets are the
			// same.
			foreach (TK key in oldObj.Keys)
			{
				if (!newObj.ContainsKey(key)) return true;
				if (ValueDataType.IsObjectsChanged(oldObj[key], newObj[key])) return true;
			}

			return false;
		}

		protected override string ToCustomString(Dictionary<TK, TV> data, string separator)
		{
			if (data == null || data.Count == 0)
			{
				return string.Empty;
			}

			StringBuilder str = new StringBuilder();
			foreach (KeyValuePair<TK, TV> item in data)
			{
				// Every entry, the last included, is followed by the separator, e.g. {1:a, 2:b}
				// with "\r\n" gives "1:a\r\n2:b\r\n".
				str.AppendFormat("{0}:{1}{2}", KeyDataType.ToViewString(item.Key), ValueDataType.ToViewString(item.Value), separator);
			}
			return str.ToString();
		}

		public override Dictionary<TK, TV> CustomParse(string value)
		{
			string[] parts = value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			Dictionary<TK, TV> result = new Dictionary<TK, TV>(parts.Length);
			foreach (string t in parts)
			{
				// Empty pieces are dropped, so a line missing its key or value yields one piece
				// and is skipped; on "a:b:c" only a and b are used, and a repeated key keeps its
				// first value.
				var keyValues = t.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
				if (keyValues.Length >= 2)
				{
					var key = KeyDataType.CustomParse(keyValues[0]);
					if (!result.ContainsKey(key))
					{
						result.Add(key, ValueDataType.CustomParse(keyValues[1]));
					}
				}
			}

			return result;
		}
	}
}
