/*
 * Holds one block of data for a resource location on the device, with an optional mask of the same
 * length, ready for a download. The constructors copy the caller's data and mask, so later changes
 * to those arrays do not reach the segment. Data and Mask hand out the segment's own arrays.
 * FillMask creates or overwrites the mask, HawkSegment packs location, data and mask for the Hawk
 * layer, and ToString and WriteAsInfoLog describe the location in one line.
 */
using System;
using Cyteza.Ets.Hawk.TypeDefinitions;

namespace Cyteza.Ets.Sdk.Network
{
    /// <summary>
    /// Holds and manipulates data for a ResourceLocation in the device.
    /// </summary>
    public class ImageSegment
    {
        /// <summary>
        /// The location of the Falcon resource (a resource can be a parameter, an IA-table or similar).
        /// </summary>
        private readonly ResourceLocation _resourceLocation;

        /// <summary>
        /// The hold data.
        /// </summary>
        private readonly byte[] _data;

        /// <summary>
        /// A field where the mask for the resource location is stored, one mask byte for each element in _data.
        /// </summary>
        private byte[] _mask;

        /// <summary>
        /// Gets the resource location.
        /// </summary>
        /// <value>The resource location.</value>
        public ResourceLocation ResourceLocation
        {
            get { return _resourceLocation; }
        }

        /// <summary>
        /// Gets the hawk segment.
        /// </summary>
        /// <value>The hawk segment.</value>
        internal HawkImageSegment HawkSegment
        {
            get {
                // A new Hawk segment is built on each read. It receives the segment's own data and
                // mask arrays rather than copies, and Mask may be null if no mask was given or
                // filled.
                return new HawkImageSegment
                    {
                        Location = HawkTypeConversion.ToHawk(_resourceLocation),
                        Data = _data,
                        Mask = _mask
                    };
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public byte[] Data
        {
            // Returns the segment's own array, not a copy, so writing into it changes the segment.
            // This is how a segment made with only a size gets its content.
            get { return _data; }
        }

        /// <summary>
        /// Gets the mask.
        /// </summary>
        public byte[] Mask
        {
            get { return _mask; }
        }
        
        /// <summary>
        /// Gets the size of the data.
        /// </summary>
        /// <value>The size of the data.</value>
        public uint DataSize
        {
            // The length is fixed at construction because the data array is never replaced. For
            // example, an ImageSegment created with size 8 always reports 8.
            get { return (uint) _data.Length; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSegment"/> class.
        /// </summary>
        /// <param name="resourceLocation">The resource location.</param>
        /// <param name="size">The size.</param>
        public ImageSegment(ResourceLocation resourceLocation, uint size)
            : this(resourceLocation, new byte[size])
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSegment"/> class.
        /// </summary>
        /// <param name="resourceLocation">The resource location.</param>
        /// <param name="data">The data.</param>
        public ImageSegment(ResourceLocation resourceLocation, byte[] data)
            : this(resourceLocation, data, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSegment"/> class.
        /// </summary>
        /// <param name="resourceLocation">The resource location.</param>
        /// <param name="data">The data.</param>
        /// <param name="mask">The mask.</param>
        public ImageSegment(ResourceLocation resourceLocation, byte[] data, byte[] mask)
        {
            // Empty data is allowed and gives DataSize 0; only null is refused.
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            _resourceLocation = resourceLocation;

            // A copy is taken so that changes to the caller's array after construction do not
            // alter the segment.
            _data = new byte[data.Length];
            Array.Copy(data, _data, _data.Length);

            // Without a mask the field stays null until FillMask is called.
            if (mask != null)
            {
                // For example, 4 data bytes with a 3-byte mask throw ArgumentException before
                // anything is stored for the mask.
                if (mask.Length != data.Length)
                {
                    throw new ArgumentException("The mask must have the same size as date", "mask");
                }

                _mask = new byte[mask.Length];
                Array.Copy(mask, _mask, _mask.Length);
            }
        }

        /// <summary>
        /// Fills the masks with the specified fill byte.
        /// </summary>
        /// <param name="fillByte">The fill byte.</param>
        public void FillMask(byte fillByte)
        {
            // A missing mask is created at the data length, keeping mask and data the same size.
            if (_mask == null)
            {
                _mask = new byte[_data.Length];
            }

            // Example: with 4 data bytes and no mask, FillMask(0xFF) yields four 0xFF bytes. An
            // existing mask is overwritten in place, so an array obtained earlier from Mask sees
            // the new bytes.
            for (int i = 0; i < _mask.Length; i++)
            {
                _mask[i] = fillByte;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            // AppendLine adds a trailing newline, which WriteAsInfoLog later splits off and drops
            // as an empty entry.
            builder.AppendLine(BuildInfoLineFromResourceLocation());

            return builder.ToString();
        }

        /// <summary>
        /// Builds the info line from resource location.
        /// </summary>
        /// <returns>A string representing resource location.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        private string BuildInfoLineFromResourceLocation()
        {
            var builder = new System.Text.StringBuilder("Segment ");
            builder.AppendFormat("AddrSpace={0} ", _resourceLocation.AddressSpace);
            // Memory spaces print the start address, property spaces print object, occurrence,
            // property id and offset, and the remaining listed spaces print only the address
            // space. Example: UserMemory at 16 gives "Segment AddrSpace=UserMemory (Address=16)".
            switch (_resourceLocation.AddressSpace)
            {
                case ResourceAddressSpace.StandardMemory:
                case ResourceAddressSpace.UserMemory:
                case ResourceAddressSpace.LCSlaveMemory:
                case ResourceAddressSpace.LCFilterMemory:
                    builder.AppendFormat("(Address={0})", _resourceLocation.StartAddressOrOffset);
                    break;
                case ResourceAddressSpace.SystemProperty:
                case ResourceAddressSpace.AppProperty:
                case ResourceAddressSpace.Property:
                    builder.AppendFormat("(Obj={0}[{1}], PropID={2}, Offset={3})",
                        _resourceLocation.InterfaceObjectRef,
                        _resourceLocation.Occurrence,
                        _resourceLocation.PropertyId,
                        _resourceLocation.StartAddressOrOffset);
                    break;
                case ResourceAddressSpace.None:
                case ResourceAddressSpace.ADC:
                case ResourceAddressSpace.Constant:
                case ResourceAddressSpace.Pointer:
                case ResourceAddressSpace.RelativeMemory:
                    break;
                default:
                    // Any address space not listed here throws, which also makes ToString and
                    // WriteAsInfoLog throw for such a segment.
                    throw new ArgumentOutOfRangeException();
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gets a value indicating whether this instance is relative address.
        /// </summary>
        /// <value><c>true</c> if this instance is relative address; otherwise, <c>false</c>.</value>
        private bool IsRelativeAddress
        {
            get
            {
                // False only for the four memory spaces that hold an absolute address. Every other
                // space, including None and Property, counts as relative.
                switch (_resourceLocation.AddressSpace)
                {
                    case ResourceAddressSpace.StandardMemory:
                    case ResourceAddressSpace.UserMemory:
                    case ResourceAddressSpace.LCSlaveMemory:
                    case ResourceAddressSpace.LCFilterMemory:
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Writes the as info log.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public void WriteAsInfoLog(Logger logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            // The string is only built when info logging is enabled, so a disabled logger costs no
            // formatting.
            if (logger.IsInfoEnabled)
            {
                // Splitting on each newline character separately leaves empty entries between "\r"
                // and "\n". Example: "Segment AddrSpace=UserMemory (Address=16)\r\n" becomes that
                // text plus two empty strings, so only one line is logged.
                string[] lines = ToString().Split(Environment.NewLine.ToCharArray());
                foreach (var line in lines)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        logger.Info(line);
                    }
                }
            }
        }
    }
}
