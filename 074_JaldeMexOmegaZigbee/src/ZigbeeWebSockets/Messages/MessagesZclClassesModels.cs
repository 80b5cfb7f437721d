/*
 * Describes the payloads of the cluster frames carried in zcl messages, which Newtonsoft reads
 * from and writes to JSON. Each frame class holds a CommandIdentifier string and sub-objects that
 * stay null unless the JSON has them; the general frame, for example, can hold read, report,
 * read-response, write-response or configure-reporting parts. XMessageAttributes maps flat
 * lowercase keys such as onoff or switchaction_21 to nullable properties, so any key missing from
 * the JSON leaves its property null. The list properties are get-only and start empty, so
 * Newtonsoft adds deserialized items to the existing list and the lists are never null. The
 * closures frame declares CommandIdentifier as a public field, which Newtonsoft also serializes
 * because of its JsonProperty. The ToString overrides nest into one another to give one readable
 * line for a whole frame.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using JaldeMex.Omega.Zigbee.Devices.Models;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    /// <summary>
    /// This class represents the ZigBee OnOff Cluster Frame Command Identifiers field.
    /// </summary>
    public class XOnOffClusterFrame
    {
        /// <summary>
        /// This field represents the command used in the zcl.
        /// </summary>
        [JsonProperty("CommandIdentifier")]
        public string CommandIdentifier { get; set; }
    }

    /// <summary>
    /// This is the OptimusPrimeDevice attributes class, it has the same attributes than a device but it packs
    /// them in a way that is more easily enumerable.
    /// </summary>
    public class XMessageAttributes
    {
        /// <summary>
        /// The device humidity
        /// </summary>
        [JsonProperty("humidity")]
        public string Humidity { get; set; }

        /// <summary>
        /// The device temperature
        /// </summary>
        [JsonProperty("temperature")]
        public string Temperature { get; set; }

        /// <summary>
        /// The device presence detector information
        /// </summary>
        [JsonProperty("detection")]
        public bool? Detection { get; set; }

        /// <summary>
        /// The device battery relevant information
        /// </summary>
        [JsonProperty("batterylow")]
        public bool? BatteryLow { get; set; }

        /// <summary>
        /// The device tampering detection information
        /// </summary>
        [JsonProperty("tamper")]
        public bool? Tamper { get; set; }

        /// <summary>
        /// The device switch on/off state,
        /// true for on, false for off
        /// </summary>
        [JsonProperty("onoff")]
        public bool? OnOff { get; set; }

        /// <summary>
        /// Power divisor applied to Zigbee Power Cluster values
        /// </summary>
        [JsonProperty("powerdivisor")]
        public int? PowerDivisor { get; set; }


        /// <summary>
        /// Power multiplier applied to Zigbee Power Cluster values
        /// </summary>
        [JsonProperty("powermultiplier")]
        public int? PowerMultiplier { get; set; }

        /// <summary>
        /// Device electrical current measurement
        /// </summary>
        [JsonProperty("currentsummdelivered")]
        public int? CurrentSummDelivered { get; set; }

        /// <summary>
        /// Device electrical active power measurement
        /// </summary>
        [JsonProperty("activepower")]
        public double? ActivePower { get; set; }

        /// <summary>
        /// Device electrical rms current measurement
        /// </summary>
        [JsonProperty("rmscurrent")]
        public double? RmsCurrent { get; set; }

        /// <summary>
        /// Device electrical rms voltage measurement
        /// </summary>
        [JsonProperty("rmsvoltage")]
        public double? RmsVoltage { get; set; }

        /// <summary>
        /// Device illuminance measurement
        /// </summary>
        [JsonProperty("illuminance")]
        public float? Illuminance { get; set; }

        /// <summary>
        /// Thermostat actual temperature sensed
        /// </summary>
        [JsonProperty("localtemperature")]
        public string LocalTemperature { get; set; }

        /// <summary>
        /// Estimate of the percentage left in the battery.  
        /// </summary>
        [JsonProperty("level_3")]
        public int? Level { get; set; }

        /// <summary>
        /// This attribute indicates the action that a switch device is 
        /// detecting. For example single click, double click or long press.
        /// Each possible attribute value depends on the device that is being used. 
        /// </summary>
        [JsonProperty("switchaction")]
        public SwitchActions? SwitchAction1 { get; set; }

        /// <summary>
        /// Remote 2 buttons 
        /// </summary>
        [JsonProperty("switchaction_21")]
        public SwitchActions? SwitchAction21 { get; set; }

        /// <summary>
        /// Remote 4 buttons
        /// </summary>
        [JsonProperty("switchaction_22")]
        public SwitchActions? SwitchAction22 { get; set; }

        /// <summary>
        /// Remote 4 buttons
        /// </summary>
        [JsonProperty("switchaction_23")]
        public SwitchActions? SwitchAction23 { get; set; }

        /// <summary>
        /// Remote 4 buttons
        /// </summary>
        [JsonProperty("switchaction_24")]
        public SwitchActions? SwitchAction24 { get; set; }
    }

    /// <summary>
    /// This class represents the ZigBee General Cluster frame Attribute field.
    /// </summary>
    public class XAttribute
    {
        /// <summary>
        /// This represents the type of an attribute.
        /// </summary>
        [JsonProperty("Type")]
        public string Type { get; set; }

        /// <summary>
        /// Attribute value.
        /// </summary>
        [JsonProperty("Value")]
        public object Value { get; set; }

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // The doubled braces are escapes that produce literal { and } in the output. Type bool
            // with a boxed true value gives '{ Type = bool, Value = True }', and a null Value
            // leaves nothing after 'Value = '.
            return $"{{ Type = {Type}, Value = {Value} }}";
        }
    }

    /// <summary>
    /// This class represents the ZigBee General Cluster frame Attribute field.
    /// </summary>
    public class XAttributeReport
    {
        /// <summary>
        /// This represents the type of an attribute.
        /// </summary>
        [JsonProperty("AttributeIdentifier")]
        public int AttributeIdentifier { get; set; }
        /// <summary>
        /// Holds the type and value reported for the attribute named by AttributeIdentifier, and
        /// stays null if the JSON leaves it out.
        /// </summary>
        [JsonProperty("Attribute")]
        public XAttribute Attribute { get; set; }

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // The nested attribute text comes first, then the identifier. Identifier 0 with the
            // attribute from the example above gives '{ Attribute = { Type = bool, Value = True },
            // AttributeIdentifier = 0 }'. A null Attribute leaves 'Attribute = ' empty, and an
            // identifier missing from the JSON prints as 0 because the property is a plain int.
            return $"{{ Attribute = {Attribute}, AttributeIdentifier = {AttributeIdentifier} }}";
        }
    }

    /// <summary>
    /// This class represents the ZigBee General Cluster frame AttributeStatus field.
    /// </summary>
    public class XReadAttributeStatusRecord
    {
        /// <summary>
        /// When the attribute is read in the General Cluster by the General Command frame 
        /// this field has the attribute to read identifier.
        /// </summary>
        [JsonProperty("AttributeIdentifier")]
        public int AttributeIdentifier { get; set; }

        /// <summary>
        /// When the attribute is read in the General Cluster by the General Command frame
        /// this field has the status of the operation: SUCCESS or ERROR.
        /// </summary>
        [JsonProperty("Status")]
        public string Status { get; set; }

        /// <summary>
        /// When the attribute is read in the General Cluster by the General Command frame 
        /// and it's status is SUCCESS this field is filled with the
        /// type, value and status fields.
        /// </summary>
        [JsonProperty("Attribute")]
        public XAttribute Attribute { get; set; }

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Joins three parts inside the outer braces. The null-conditional call yields null
            // when Attribute is missing, and string.Join writes that as an empty part. A failed
            // read of identifier 5 with Status FAILURE prints '{ Attribute = , AttributeIdentifier
            // = 5, Status = FAILURE }'. A successful read shows the nested '{ Type = ..., Value =
            // ... }' after 'Attribute = '.
            return "{ Attribute = " + string.Join(", ", new string[] { Attribute?.ToString(), $"AttributeIdentifier = {AttributeIdentifier}", "Status = " + Status }) + " }";
        }
    }

    /// <summary>
    /// This class represents the ZigBee General Cluster frame AttributeStatus field.
    /// </summary>
    public class XWriteAttributeStatusRecord
    {
        /// <summary>
        /// When the attribute is wrote in the General Cluster by the General Command frame
        /// this field has the result of the operation: SUCCESS or ERROR.
        /// </summary>
        [JsonProperty("Status")]
        public string Status { get; set; }

        /////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Only the status is printed; Status SUCCESS gives '{ Attribute = Status = SUCCESS }',
            // and a null Status leaves the text after the second '=' empty.
            return "{ Attribute = Status = " + Status + " }";
        }
    }

    /// <summary>
    /// This class represents the ZigBee General Cluster frame AttributeStatusRecord field.
    /// </summary>
    public class XReadAttributes
    {
        /// <summary>
        /// Attributes to read.
        /// </summary>
        [JsonProperty("AttributeIdentifiers")]
        public List<int> AttributeIdentifiers { get; } = new List<int>();

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Identifiers print as decimal ints: the list 0, 5 gives 'AttributeIdentifiers = [ 0,
            // 5 ]', and an empty list gives 'AttributeIdentifiers = [  ]' with two spaces between
            // the brackets.
            return "AttributeIdentifiers = [ " + string.Join(", ", AttributeIdentifiers) + " ]";
        }
    }

    /// <summary>
    /// This class represents the ZigBee General Cluster frame AttributeReport field.
    /// </summary>
    public class XReportAttributes
    {
        /// <summary>
        /// Attributes to report.
        /// </summary>
        [JsonProperty("AttributeReports")]
        public List<XAttributeReport> AttributeReports { get; } = 
            new List<XAttributeReport>();

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Each report is rendered by XAttributeReport.ToString, so two reports give
            // 'AttributeReports = [ { Attribute = ..., AttributeIdentifier = 0 }, { ... } ]'.
            // string.Join writes a null entry as empty text, so a null item in the list shows up
            // as an empty part and does not throw.
            return "AttributeReports = [ " + string.Join(", ", AttributeReports) + " ]";
        }
    }

    /// <summary>
    /// This class represents the ZigBee General Cluster frame readAttributeStatusRecord response.
    /// </summary>
    public class XReadAttributesResponse
    {
        /// <summary>
        /// Attributes to read.
        /// </summary>
        [JsonProperty("ReadAttributeStatusRecords")]
        public List<XReadAttributeStatusRecord> ReadAttributeStatusRecords { get; } =
            new List<XReadAttributeStatusRecord>();

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Each record is rendered by XReadAttributeStatusRecord.ToString, so one successful
            // read of identifier 0 gives 'ReadAttributeStatusRecords = [ { Attribute = { Type =
            // bool, Value = True }, AttributeIdentifier = 0, Status = SUCCESS } ]'.
            return "ReadAttributeStatusRecords = [ " + 
                   string.Join(", ", ReadAttributeStatusRecords) + " ]";
        }
    }

    /// <summary>
    /// This class represents the ZigBee General Cluster frame WriteAttributeStatusRecord field.
    /// </summary>
    public class XWriteAttributesResponse
    {
        /// <summary>
        /// Attributes to write.
        /// </summary>
        [JsonProperty("WriteAttributeStatusRecords")]
        public List<XWriteAttributeStatusRecord> WriteAttributeStatusRecords { get; } =
            new List<XWriteAttributeStatusRecord>();

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // One record with Status SUCCESS gives 'WriteAttributeStatusRecords = [ { Attribute =
            // Status = SUCCESS } ]'; no attribute identifier appears, because the record type
            // holds only a status.
            return "WriteAttributeStatusRecords = [ " +
                   string.Join(", ", WriteAttributeStatusRecords) + " ]";
        }
    }

    /// <summary>
    /// This class represents the ZigBee General Cluster frame readAttributeStatusRecord response.
    /// </summary>
    public class XConfigureReportingResponse
    {
        /// <summary>
        /// Attiributes to report.
        /// </summary>
        [JsonProperty("AttributeStatusRecords")]
        public List<XAttributeStatusRecord> AttributeStatusRecords { get; } =
            new List<XAttributeStatusRecord>();

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Two records with statuses SUCCESS and FAILURE give 'AttributeStatusRecords = [ {
            // Status = SUCCESS }, { Status = FAILURE } ]'.
            return "AttributeStatusRecords = [ " + 
                   string.Join(", ", AttributeStatusRecords) + " ]";
        }
    }

    /// <summary>
    /// This attribute represents the ZigBee General Cluster frame AttributeStatus field.
    /// </summary>
    public class XAttributeStatusRecord
    {
        /// <summary>
        /// This field is populated by an integer given by the environment that defines
        /// if the read attribute OK or ERROR.
        /// </summary>
        [JsonProperty("Status")]
        public string Status { get; set; }

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Status is a string, so it prints exactly as received, and null prints as empty
            // between the braces.
            return "{ Status = " + Status + " }";
        }
    }

    /// <summary>
    /// This class represents the root of a ZigBee General Cluster Frame Command.
    /// </summary>
    public class XGeneralCommandFrame
    {
        /// <summary>
        /// This is the string to represent the command to execute on the 
        /// General Cluster Frame Command Identifiers.
        /// </summary>
        [JsonProperty("CommandIdentifier")]
        public string CommandIdentifier { get; set; }

        /// <summary>
        /// Optional - Would only come on the cluster if the command identifier
        /// comes up with a certain value.
        /// </summary>
        [JsonProperty("ReadAttributes")]
        public XReadAttributes ReadAttributes { get; set; }


        /// <summary>
        /// Optional - Would only come on the cluster if the command identifier
        /// comes up with a certain value.
        /// </summary>
        [JsonProperty("ReportAttributes")]
        public XReportAttributes ReportAttributes { get; set; }

        /// <summary>
        /// This class represents a read attribute response.
        /// </summary>
        [JsonProperty("ReadAttributesResponse")]
        public XReadAttributesResponse ReadAttributesResponse { get; set; }

        /// <summary>
        /// This class represents a write attribute response.
        /// </summary>
        [JsonProperty("WriteAttributesResponse")]
        public XWriteAttributesResponse WriteAttributesResponse { get; set; }

        /// <summary>
        /// This class represents a configure reporting response.
        /// </summary>
        [JsonProperty("ConfigureReportingResponse")]
        public XConfigureReportingResponse ConfigureReportingResponse { get; set; }

        /////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Prints only ReportAttributes, ReadAttributesResponse and ConfigureReportingResponse,
            // back to back with no separator. A null part interpolates as empty text, so a frame
            // holding only a read response prints just 'ReadAttributeStatusRecords = [ ... ]', and
            // a frame with none of the three prints an empty string. CommandIdentifier,
            // ReadAttributes and WriteAttributesResponse never appear in this text.
            return $"{ReportAttributes}{ReadAttributesResponse}{ConfigureReportingResponse}";
        }
    }

    /// <summary>
    /// This class represents the ZigBee OTA Cluster Frame Command Identifiers field.
    /// </summary>
    public class XOtaClusterFrame
    {
        /// <summary>
        /// This is the command in the cluster frame.
        /// This is always required.
        /// </summary>
        [JsonProperty("CommandIdentifier")]
        public string CommandIdentifier { get; set; }

        /// <summary>
        /// QueryNextImageRequest command Field Definitions
        /// </summary>
        [JsonProperty("QueryNextImageRequest")]
        public XQueryNextImageRequest QueryNextImageRequest { get; set; }
    }

    /// <summary>
    /// This class holds the fields of a QueryNextImageRequest command.
    /// </summary>
    public class XQueryNextImageRequest
    {
        /// <summary>
        /// This is a bitmask, if the requester specifies its HardwareVersion
        /// to proceed the server shall first compare the UpgradeFileDestination
        /// with the requester’s UpgradeFileDestination present in the Client AttributeTable.
        /// If they do not match, the server shall send the QueryNextImageResponse
        /// command with a Status of NO_IMAGE_AVAILABLE. 
        /// </summary>
        [JsonProperty("FieldControl")]
        public int FieldControl { get; set; }

        /// <summary>
        /// This is the current software version on the requester (client)
        /// device for the specific file whose image type is specified
        /// The requestor’s software version is an unsigned 32-bit field.
        /// </summary>
        [JsonProperty("FileVersion")]
        public uint FileVersion { get; set; }

        /// <summary>
        /// This is the specific image type that is being requested.
        /// This number is defined by the manufacturer and is an Unsigned 16-bit integer field.
        /// Legal ValueS are 0x0000 – 0xFFFF.
        /// </summary>
        [JsonProperty("ImageType")]
        public int ImageType { get; set; }

        /// <summary>
        /// This is the manufacturer code that is returned from this command.
        /// This number is defined by the ZigBee alliance and is an unsigned 16-bit integer field.
        /// The legal value ranges are 0x0000 – 0xffff.
        /// </summary>
        [JsonProperty("ManufacturerCode")]
        public int ManufacturerCode { get; set; }

        /////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // All four values print in decimal even where the field docs give ranges in hex.
            // FieldControl 0, FileVersion 3, ImageType 4096 and ManufacturerCode 4660 give
            // 'FieldControl = 0, FileVersion = 3, ImageType = 4096, ManufacturerCode = 4660'.
            return $"FieldControl = {FieldControl}, FileVersion = {FileVersion}, " +
                   $"ImageType = {ImageType}, ManufacturerCode = {ManufacturerCode}";
        }
    }

    /// <summary>
    /// This class represents the data part of the a ZigBee Closures Window Covering Cluster Frame.
    /// </summary>
    public class XStopOrStepLiftPercentage
    {
        /// <summary>
        /// When the address is read in the Closures Window Covering Cluster by the ZCL frame 
        /// this field is filled with a Numeric representation of a combination of the direction
        /// and the step value. 
        /// </summary>
        [JsonProperty("DirectionAndStepValue")]
        public int? DirectionAndStepValue { get; set; }

        /// <summary>
        /// Step to Lift to closse the curtains, if the network is sending a step (Lift step)
        /// </summary>
        [JsonProperty("Step")]
        public int? Step { get; set; }

        /// <summary>
        /// Whether it's -open -close or -step.
        /// </summary>
        [JsonProperty("Direction")]
        public string Direction { get; set; }

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Missing nullable values print as empty. Only Step 10 set gives
            // 'DirectionAndStepValue = , Step = 10, Direction=', where the last pair has no spaces
            // around '=' as written.
            return $"DirectionAndStepValue = {DirectionAndStepValue}, Step = {Step}, Direction={Direction}";
        }
    }

    /// <summary>
    /// This class represents the root of the a ZigBee Closures Window Covering Cluster Frame.
    /// </summary>
    public class XClosuresWindowCoveringClusterFrame
    {
        /// <summary>
        /// This is the command used in this cluster frame.
        /// This value is always required.
        /// </summary>
        [JsonProperty("CommandIdentifier")]
        public string CommandIdentifier;

        /// <summary>
        /// Here the data of the DirectionAndStepValue, Step and DIrection are present.
        /// </summary>
        [JsonProperty("StopOrStepLiftPercentage")]
        public XStopOrStepLiftPercentage StopOrStepLiftPercentage { get; set; }
    }

    /// <summary>
    /// This class represents the ZigBee SSIAS Cluster Frame Status Change Notification Field.
    /// </summary>
    public class XStatusChange
    {
        /// <summary>
        /// This is the ZigBee SSIAS Cluster Frame Extended Status field.
        /// </summary>
        [JsonProperty("ExtendedStatus")]
        public int ExtendedStatus { get; set; }

        /// <summary>
        /// This is the ZigBee SSIAS Cluster Frame Zone Status field.
        /// </summary>
        [JsonProperty("ZoneStatus")]
        public int ZoneStatus { get; set; }

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // ZoneStatus is printed before ExtendedStatus, the reverse of their declaration order,
            // both as decimal ints, e.g. 'ZoneStatus = 33, ExtendedStatus = 0'. Values missing
            // from the JSON print as 0 because the properties are not nullable.
            return $"ZoneStatus = {ZoneStatus}, ExtendedStatus = {ExtendedStatus}";
        }
    }

    /// <summary>
    /// This class represents the ZigBee SSIAS Zone Cluster Frame Command Identifiers field.
    /// </summary>
    public class XSsIasZoneClusterFrame
    {
        /// <summary>
        /// This field represents the zigbee SSIAS command used in the zcl.
        /// </summary>
        [JsonProperty("CommandIdentifier")]
        public string CommandIdentifier { get; set; }

        /// <summary>
        /// The data part for the Enroll Request command.
        /// This data can be null depending on the command identifier
        /// </summary>
        [JsonProperty("EnrollRequest")]
        public XEnrollRequest EnrollRequest { get; set; }

        /// <summary>
        /// The data part for the status change notification command.
        /// This data can be null depending on the command identifier
        /// </summary>
        [JsonProperty("StatusChange")]
        public XStatusChange StatusChange { get; set; }
    }
}
