/*
 * Represents one property-type, length and data entry of a flexible file and validates it on
 * construction. The constructor converts the type byte to PropertyType and stores the declared
 * length and the data. CheckDataLength then looks up the length that type requires. It rejects the
 * triplet if the declared length disagrees with that required length, or if the data array length
 * disagrees with the declared length.
 */
namespace Pellabex.Communication.Parser.FlexibleFileFormat
{
    public class DataTriplet
    {
        /// <summary>
        /// Sentinel for types whose data may have any length; -1 lies outside the range of array
        /// lengths, so it cannot clash with a real one.
        /// </summary>
        private const int AllDataLengthsAreAvalible = -1;

        public PropertyType PropertyType
        {
            get;
        }

        public int DataLength
        {
            get;
        }

        public byte[] Data
        {
            get;
        }

        public DataTriplet(byte propertyType, int dataLengthBytes, byte[] data)
        {
            PropertyType = CalculatePropertyType(propertyType);
            DataLength = dataLengthBytes;
            Data = data;

            CheckDataLength();
        }

        private PropertyType CalculatePropertyType(byte propertyType)
        {
            try
            {
                return (PropertyType)propertyType;
            }
            catch
            {
                throw new System.ArgumentException("Poperty type of data block is not known.");
            }
        }

        private void CheckDataLength()
        {
            // Unknown type values are rejected here, because GetExpectedDataLength throws for any
            // value outside its cases.
            var expectedLength = GetExpectedDataLength(PropertyType);

            // Passes when the length matches the fixed size or the type is variable length; for
            // example FirmwareVersion with DataLength 3 throws, while DataLength 2 passes.
            if (!(DataLength == expectedLength || expectedLength == AllDataLengthsAreAvalible))
            {
                throw new System.ArgumentException($"{DataLength} is not expected data length for {PropertyType}");
            }

            // Catches truncated input: if fewer bytes were read than declared, Data is shorter
            // than DataLength and the triplet is refused.
            if(DataLength != Data.Length)
            {
                throw new System.ArgumentException($"{DataLength} must be same as {nameof(Data.Length)}");
            }
        }

        /// <summary>
        /// Maps each known property type to its fixed byte length, or to the sentinel for
        /// variable-length ones such as strings, payloads and the layout or values blocks.
        /// </summary>
        private int GetExpectedDataLength(PropertyType propertyType)
        {
            switch (propertyType)
            {
                case PropertyType.PayloadOrImage:
                case PropertyType.ManufacturerString:
                case PropertyType.DescriptionString:
                case PropertyType.GenericDeviceDescriptionLayout:
                case PropertyType.GenericDeviceDescriptionValues:
                case PropertyType.MemoryControlBlockPayload:
                case PropertyType.Nonce:
                case PropertyType.MessageSize:
                case PropertyType.AdditionalAuthenticatedDataSize:
                case PropertyType.AuthenticationValue:
                case PropertyType.AuthenticatedData:
                case PropertyType.Header:
                case PropertyType.Payload:
                {
                    return AllDataLengthsAreAvalible;
                }
                case PropertyType.BinaryBlockId:
                case PropertyType.GenericDeviceDescriptionVersion:
                case PropertyType.ResourceDevice:
                case PropertyType.ResourceVariant:
                case PropertyType.Encryption:
                case PropertyType.Compression:
                case PropertyType.TargetId:
                {
                    return 1;
                }
                case PropertyType.FileType:
                case PropertyType.FirmwareVersion:
                case PropertyType.BuildNumber:
                case PropertyType.RequiredMinFirmwareVersion:
                case PropertyType.RequiredMinActorVersion:
                case PropertyType.RequiredMaxFirmwareVersion:
                case PropertyType.RequiredMaxActorVersion:
                case PropertyType.CRC16:
                case PropertyType.ResourceFamily:
                {
                    return 2;
                }
                case PropertyType.ManufacturerAndDeviceId:
                case PropertyType.UniqueFirmwareId:
                case PropertyType.ApplicationEntry:
                case PropertyType.DescryptionValidator:
                {
                    return 4;
                }
                case PropertyType.LZMAHeader:
                {
                    return 5;
                }
                case PropertyType.MemoryControlBlockDescription:
                {
                    return 14;
                }
                // Any byte value not listed above, which the enum cast lets through, ends up here.
                default:
                {
                    throw new System.ArgumentException($"{propertyType} is not know property type.");
                }
            }
        }
    }
}
