/*
 * Holds the settings of one communication object: its number, name, description, size and six
 * flags. Every field is nullable, so a value not yet set stays null and can be told apart from an
 * explicit false or zero.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    public class ComObject
    {
        private bool? _writeFlag;
        private bool? _updateFlag;
        private bool? _readOnInitFlag;
        private bool? _readFlag;
        private bool? _comFlag;
        private bool? _transmitFlag;
        private ushort? _sizeInBit;
        private short? _objectLength;
        private ulong? _number;
        private string _name;
        private string _description;

        /// <summary>
        /// Nested object detail constructor
        /// </summary>
        internal ComObject(ulong number, string name, string description, bool writeFlag, bool updateFlag, bool readOnInitFlag, 
            bool readFlag, bool comFlag, ushort sizeInBit, short objectLength)
        {
            // Sets every field, so afterwards no property is null except the two strings when null
            // is passed for them.
            _writeFlag = writeFlag;
            _updateFlag = updateFlag;
            _readOnInitFlag = readOnInitFlag;
            _readFlag = readFlag;
            _comFlag = comFlag;
            _sizeInBit = sizeInBit;
            _objectLength = objectLength;
            _number = number;
            _name = name;
            _description = description;
        }

        /// <summary>
        /// Standard object detail constructor
        /// </summary>
        internal ComObject()
        {
            // Sets five flags to false but leaves TransmitFlag, SizeInBit, ObjectLength, Number,
            // Name and Description null, so code reading those must handle null.
            _writeFlag = false;
            _updateFlag = false;
            _readOnInitFlag = false;
            _readFlag = false;
            _comFlag = false;
        }

        /// <summary>
        /// All properties are plain getters and setters with no checks, so any code holding the
        /// object can set a flag back to null.
        /// </summary>
        internal bool? WriteFlag
        {
            get => _writeFlag;
            set => _writeFlag = value;
        }

        internal bool? UpdateFlag
        {
            get => _updateFlag;
            set => _updateFlag = value;
        }

        internal bool? ReadOnInitFlag
        {
            get => _readOnInitFlag;
            set => _readOnInitFlag = value;
        }

        internal bool? ReadFlag
        {
            get => _readFlag;
            set => _readFlag = value;
        }

        internal bool? ComFlag
        {
            get => _comFlag;
            set => _comFlag = value;
        }

        /// <summary>
        /// TransmitFlag is the one flag the parameterless constructor leaves null.
        /// </summary>
        internal bool? TransmitFlag
        {
            get => _transmitFlag;
            set => _transmitFlag = value;
        }

        internal ushort? SizeInBit
        {
            get => _sizeInBit;
            set => _sizeInBit = value;
        }

        internal short? ObjectLength
        {
            get => _objectLength;
            set => _objectLength = value;
        }

        internal ulong? Number
        {
            get => _number;
            set => _number = value;
        }

        internal string Name
        {
            get => _name;
            set => _name = value;
        }

        internal string Description
        {
            get => _description;
            set => _description = value;
        }
    }
}
