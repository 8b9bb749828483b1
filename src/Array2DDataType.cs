/*
 * Serialises, compares, prints and parses rectangular T[,] grids, with each element handled by the
 * element codec fetched from BaseLibrary on first use. Subclasses only supply Create, which
 * allocates the concrete grid. Read, WriteData and CustomParse all expect Create to return a T[,],
 * and they fall back to the empty default grid when that cast fails. The wire layout is a row
 * count, then a column count, then the elements in row-major order, so Read and WriteData must
 * change together. In the text form each row is on its own line and the cells within a row are
 * joined by a separator.
 */
namespace Obravel.ByteParser.DataTypes
{
    using System;
    using System.IO;
    using System.Text;

    public abstract class Array2DDataType<T, TA> : BaseDataType<TA> where TA : class
    {
        /// <summary>
        /// Must return a grid of exactly row by column cells; DefaultObject calls it with 0, 0 and
        /// Read calls it with the sizes taken from the stream.
        /// </summary>
        protected abstract TA Create(int row, int column);
 
        protected virtual string ToViewStringSeparator { get { return ","; } }
 
        protected virtual string ToEditStringSeparator { get { return ","; } }
 
        protected virtual char[] CustomParseSplitChars
        {
            get
            {
                return new[] { ',', ' ', '\r', '\n' };
            }
        }
 
        private BaseDataType<T> _valueDataType;
        /// <summary>
        /// Resolved lazily and cached in the field, so the library lookup runs once per instance,
        /// on first element access.
        /// </summary>
        protected BaseDataType<T> ValueDataType { get { return this._valueDataType ?? (this._valueDataType = BaseLibrary.GetValue<T>()); } }
        public override byte Size { get { return 4; } }
 
        protected override TA DefaultObject
        {
            get { return this.Create(0, 0); }
        }

        protected override TA Read(BinaryReader reader)
        {
            // Both dimensions go through DataTypesSize, the same helper WriteSize uses, so the
            // header format lives in one place.
            int row = DataTypesSize.ReadSize(reader);
            int column = DataTypesSize.ReadSize(reader);

            if (row < 0 || column < 0)
            {
                throw new InvalidDataException(string.Format("Invalid 2D array size {0}x{1} in {2}.Read", row, column, this.GetType().Name));
            }

            // On a seekable stream, rejects a header whose cell count exceeds the bytes left,
            // counting each element as at least one byte; for example, 1000x1000 with 500 bytes
            // left throws before allocating. The long multiply keeps 70000x70000 (4.9 billion)
            // from overflowing int.
            if (reader.BaseStream.CanSeek && (long)row * column > reader.BaseStream.Length - reader.BaseStream.Position)
            {
                throw new InvalidDataException(string.Format("2D array size {0}x{1} in {2}.Read exceeds the remaining data", row, column, this.GetType().Name));
            }

            // When Create returns something other than T[,], nothing past the two size fields is
            // consumed and the empty grid is returned.
            T[,] result = this.Create(row, column) as T[,];
            if (result == null)
            {
                return this.DefaultObject;
            }

            // Row-major order: all cells of row 0, then all of row 1, and so on, matching the loop
            // in WriteData.
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < column; j++)
                {
                    result[i, j] = this.ValueDataType.ReadData(reader);
                }
            }

            TA tResult = result as TA;
            return tResult ?? this.DefaultObject;
        }
 
        /// <summary>
        /// Writes the header Read expects: rows first, then columns.
        /// </summary>
        protected void WriteSize(BinaryWriter writer, int row, int column)
        {
            DataTypesSize.WriteSize(writer, row);
            DataTypesSize.WriteSize(writer, column);
        }

        public override void WriteData(BinaryWriter writer, TA data)
        {
            if (data == null)
            {
                // A null grid goes out as a 0x0 header with no elements, so it reads back as an
                // empty grid rather than null.
                this.WriteSize(writer, 0, 0);
                return;
            }

            // A value typed as TA that is not a T[,] is also written as 0x0 with no elements.
            T[,] arr = data as T[,];
            if (arr == null)
            {
                this.WriteSize(writer, 0, 0);
                return;
            }

            // GetLength(0) is the row count and GetLength(1) the column count; new int[2,3] writes
            // 2, then 3, then six elements.
            int row = arr.GetLength(0);
            int column = arr.GetLength(1);

            this.WriteSize(writer, row, column);

            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < column; j++)
                {
                    this.ValueDataType.WriteData(writer, arr[i, j]);
                }
            }
        }
 
        public override bool IsObjectsChanged(TA oldObj, TA newObj)
        {
            return this.IsChanged(oldObj as T[,], newObj as T[,]);
        }

        /// <summary>
        /// Two nulls count as unchanged and a single null as changed. Otherwise the shapes must
        /// match, and each pair of cells is compared by the element codec, stopping at the first
        /// difference.
        /// </summary>
        private bool IsChanged(T[,] oldObj, T[,] newObj)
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

            // A 2x3 grid and a 3x2 grid differ here, even when they hold the same six values in
            // the same order.
            if (oldObj.GetLength(0) != newObj.GetLength(0))
            {
                return true;
            }

            if (oldObj.GetLength(1) != newObj.GetLength(1))
            {
                return true;
            }

            for (int i = 0; i < oldObj.GetLength(0); i++)
            {
                for (int j = 0; j < oldObj.GetLength(1); j++)
                {
                    if (this.ValueDataType.IsObjectsChanged(oldObj[i, j], newObj[i, j]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override string ToViewString(TA data)
        {
            return this.ToCustomString(data as T[,], this.ToViewStringSeparator);
        }

        public override string ToEditString(TA data)
        {
            return this.ToCustomString(data as T[,], this.ToEditStringSeparator);
        }


        /// <summary>
        /// Length is the total cell count, so a grid with either dimension 0 gives an empty string,
        /// and data[i, 0] always exists below. The grid {{1,2},{3,4}} with "," gives "1,2", a line
        /// break, then "3,4". Cells use the element's view form in both the view and the edit
        /// string.
        /// </summary>
        private string ToCustomString(T[,] data, string separator)
        {
            if (data == null || data.Length <= 0)
            {
                return string.Empty;
            }
 
            var str = new StringBuilder();
            int count = data.GetLength(0);
            for (int i = 0; i < count; i++)
            {
                str.Append(this.ValueDataType.ToViewString(data[i, 0]));
                for (int j = 1; j < data.GetLength(1); j++)
                {
                    str.AppendFormat("{0}{1}", separator, this.ValueDataType.ToViewString(data[i, j]));
                }

                // No line break after the last row, so the text splits back into exactly count
                // rows.
                if (i < count - 1)
                {
                    str.AppendLine();
                }
            }

            return str.ToString();
        }
 
        /// <summary>
        /// Null or empty text yields the 0x0 default; otherwise the parsed grid is used unless its
        /// cast to TA fails.
        /// </summary>
        public override TA CustomParse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return this.DefaultObject;
            }
 
            TA res = this.ParseTo2DArray(value) as TA;
            if (res == null)
            {
                res = this.DefaultObject;
            }

            return res;
        }

        /// <summary>
        /// The grid shape comes straight from SplitString, and each cell string is parsed by the
        /// element codec.
        /// </summary>
        private object ParseTo2DArray(string value)
        {
            var ss = this.SplitString(value);

            var res = new T[ss.GetLength(0), ss.GetLength(1)];
            for (int i = 0; i < ss.GetLength(0); i++)
            {
                for (int j = 0; j < ss.GetLength(1); j++)
                {
                    res[i, j] = this.ValueDataType.CustomParse(ss[i, j]);
                }
            }

            return res;
        }

        /// <summary>
        /// Rows are split on CR and LF with empty entries removed, so blank lines and CRLF pairs
        /// add no rows; "1,2\r\n3,4" gives the rows "1,2" and "3,4", and so a 2x2 grid.
        /// </summary>
        private string[,] SplitString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new string[0, 0];
            }

            var rows = value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (rows.Length == 0)
            {
                return new string[0, 0];
            }

            // Every row keeps its empty entries. The first row sets the column count that every
            // other row must match.
            var columns = rows[0].Split(new[] { ',' });
            if (columns.Length == 0)
            {
                return new string[0, 0];
            }

            int maxColumns = columns.Length;
            var arr = new string[rows.Length, maxColumns];

            for (int i = 0; i < columns.Length; i++)
            {
                arr[0, i] = columns[i];
            }

            for (int i = 1; i < rows.Length; i++)
            {
                columns = rows[i].Split(new[] { ',' });
                 
                // A row with a different number of commas throws; for "1,2" followed by "3", the
                // message reports row index 1 (zero-based) with 1 column where 2 were expected.
                if (maxColumns != columns.Length)
                {
                    throw new Exception(string.Format("Exception in method {3}.SplitString expected column count = {0}, but in row = {1} column count = {2}", maxColumns, i, columns.Length, this.GetType().Name));
                }


                for (int j = 0; j < columns.Length; j++)
                {
                    arr[i, j] = columns[j];
                }
            }

            return arr;
        }
    }
}
