/*
 * Encodes three small value types through data types taken from BaseLibrary. A color is stored as
 * its Color value and an image as its ImageId, each through the shared Int type. A date is a Byte
 * day, a Byte month and a Short year, in that order. Text parsing goes to the ColorType, Date and
 * ImageType constructors that take a string.
 */
using System;
using Obravel.ByteParser.Types;

namespace Obravel.ByteParser.DataTypes
{
    public class ColorDataType : BaseDataType<ColorType>
    {
        private readonly IntDataType _colorDataType = BaseLibrary.Int;

        #region Override2

        protected override ColorType DefaultObject
        {
            get { return new ColorType(); }
        }

        public override byte Size
        {
            // Fixed size taken from the Int type, since the color is stored as one int value.
            get { return _colorDataType.Size; }
        }

        protected override ColorType Read(System.IO.BinaryReader reader)
        {
            var value = _colorDataType.ReadData(reader);
            // Rebuilt from the int through the ColorType constructor, the reverse of writing
            // data.Color.
            return new ColorType(value);
        }

        public override void WriteData(System.IO.BinaryWriter writer, ColorType data)
        {
            _colorDataType.WriteData(writer, data.Color);
        }

        public override ColorType CustomParse(string value)
        {
            return new ColorType(value);
        }

        #endregion
    }

    public class DateDataType : BaseDataType<Date>
    {
        private readonly ByteDataType _dayDataType = BaseLibrary.Byte;
        private readonly ByteDataType _monthDataType = BaseLibrary.Byte;
        private readonly ShortDataType _yearDataType = BaseLibrary.Short;

        #region Override2

        protected override Date DefaultObject
        {
            get { return new Date(); }
        }

        public override byte Size
        {
            // Sum of the three parts. Example: if the Byte and Short types report 1 and 2, the
            // total is 1 + 1 + 2 = 4.
            get { return (byte) (_dayDataType.Size + _monthDataType.Size + _yearDataType.Size); }
        }

        protected override Date Read(System.IO.BinaryReader reader)
        {
            // C# evaluates arguments left to right, so day, month and year are read in the order
            // WriteData writes them.
            return new Date(
                _dayDataType.ReadData(reader),
                _monthDataType.ReadData(reader),
                _yearDataType.ReadData(reader));
        }

        public override void WriteData(System.IO.BinaryWriter writer, Date data)
        {
            _dayDataType.WriteData(writer, data.Day);
            _monthDataType.WriteData(writer, data.Month);
            _yearDataType.WriteData(writer, data.Year);
        }

        /// <summary>
        /// Checks changes in objects and returns whether or not this object was changed
        /// </summary>
        public override bool IsObjectsChanged(Date oldObj, Date newObj)
        {
            // Compares the parts one at a time, each with its own data type, and stops at the
            // first that differs.
            if (_dayDataType.IsObjectsChanged(oldObj.Day, newObj.Day))
            {
                return true;
            }

            if (_monthDataType.IsObjectsChanged(oldObj.Month, newObj.Month))
            {
                return true;
            }

            if (_yearDataType.IsObjectsChanged(oldObj.Year, newObj.Year))
            {
                return true;
            }

            return false;
        }

        public override Date CustomParse(string value)
        {
            // The accepted text format is whatever the Date(string) constructor parses.
            return new Date(value);
        }

        #endregion
    }

    /// <summary>
    /// Представляет тип данных для <see cref="ImageType">Obravel.ByteParser.Types.ImageType</see>.
    /// </summary>
    public class ImageDataType : BaseDataType<ImageType>
    {
        private readonly IntDataType _imageDataType = BaseLibrary.Int;

        #region Override2

        protected override ImageType DefaultObject
        {
            get { return new ImageType(); }
        }

        public override byte Size
        {
            // Same width as the Int type, since the image is stored by ImageId alone.
            get { return _imageDataType.Size; }
        }

        protected override ImageType Read(System.IO.BinaryReader reader)
        {
            var value = _imageDataType.ReadData(reader);
            return new ImageType(value);
        }

        public override void WriteData(System.IO.BinaryWriter writer, ImageType data)
        {
            // Only ImageId goes into the stream, and Read rebuilds the value from that id alone.
            _imageDataType.WriteData(writer, data.ImageId);
        }

        public override ImageType CustomParse(string value)
        {
            return new ImageType(value);
        }

        #endregion
    }
}
