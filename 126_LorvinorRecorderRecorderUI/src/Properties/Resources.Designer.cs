/*
 * Strongly typed access to the UI texts in Resources.resx. The texts are not in the code base:
 * each key is its own value.
 */
using System.Globalization;
using System.Resources;

namespace Lorvinor.Recorder.RecorderUI.Properties
{
    public static class Resources
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager => _resourceManager ??= new ResourceManager("Lorvinor.Recorder.RecorderUI.Properties.Resources", typeof(Resources).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string AnalyzePanel_Column_Tags => ResourceManager.GetString("AnalyzePanel_Column_Tags", Culture);
        public static string AnalyzePanel_Command_FilterByCellValueNotAvailable => ResourceManager.GetString("AnalyzePanel_Command_FilterByCellValueNotAvailable", Culture);
        public static string AnalyzePanel_Title => ResourceManager.GetString("AnalyzePanel_Title", Culture);
        public static string ConvertPanel_Options_Column_Data => ResourceManager.GetString("ConvertPanel_Options_Column_Data", Culture);
        public static string ConvertPanel_Options_Column_EventType => ResourceManager.GetString("ConvertPanel_Options_Column_EventType", Culture);
        public static string ConvertPanel_Options_Column_Interface => ResourceManager.GetString("ConvertPanel_Options_Column_Interface", Culture);
        public static string ConvertPanel_Options_Column_Time => ResourceManager.GetString("ConvertPanel_Options_Column_Time", Culture);
        public static string ConvertPanel_ProcessingProgress => ResourceManager.GetString("ConvertPanel_ProcessingProgress", Culture);
        public static string ConvertPanel_Title => ResourceManager.GetString("ConvertPanel_Title", Culture);
        public static string Demo_ConvertOutputRestriction => ResourceManager.GetString("Demo_ConvertOutputRestriction", Culture);
        public static string Demo_NoService => ResourceManager.GetString("Demo_NoService", Culture);
        public static string Demo_Text => ResourceManager.GetString("Demo_Text", Culture);
        public static string EventPropDescr_Busload => ResourceManager.GetString("EventPropDescr_Busload", Culture);
        public static string EventPropDescr_EventType => ResourceManager.GetString("EventPropDescr_EventType", Culture);
        public static string EventPropDescr_FormattedData => ResourceManager.GetString("EventPropDescr_FormattedData", Culture);
        public static string EventPropDescr_Frame => ResourceManager.GetString("EventPropDescr_Frame", Culture);
        public static string EventPropDescr_Interface => ResourceManager.GetString("EventPropDescr_Interface", Culture);
        public static string EventPropDescr_LocalTimestamp => ResourceManager.GetString("EventPropDescr_LocalTimestamp", Culture);
        public static string EventPropDescr_MetaEvent => ResourceManager.GetString("EventPropDescr_MetaEvent", Culture);
        public static string EventPropDescr_ShortEventTypeName => ResourceManager.GetString("EventPropDescr_ShortEventTypeName", Culture);
        public static string EventPropDescr_TagList => ResourceManager.GetString("EventPropDescr_TagList", Culture);
        public static string EventPropDescr_Tags => ResourceManager.GetString("EventPropDescr_Tags", Culture);
        public static string EventPropDescr_Timestamp => ResourceManager.GetString("EventPropDescr_Timestamp", Culture);
        public static string EventPropName_Busload => ResourceManager.GetString("EventPropName_Busload", Culture);
        public static string EventPropName_EventType => ResourceManager.GetString("EventPropName_EventType", Culture);
        public static string EventPropName_FormattedData => ResourceManager.GetString("EventPropName_FormattedData", Culture);
        public static string EventPropName_Frame => ResourceManager.GetString("EventPropName_Frame", Culture);
        public static string EventPropName_Interface => ResourceManager.GetString("EventPropName_Interface", Culture);
        public static string EventPropName_LocalTimestamp => ResourceManager.GetString("EventPropName_LocalTimestamp", Culture);
        public static string EventPropName_MetaEvent => ResourceManager.GetString("EventPropName_MetaEvent", Culture);
        public static string EventPropName_ShortEventTypeName => ResourceManager.GetString("EventPropName_ShortEventTypeName", Culture);
        public static string EventPropName_TagList => ResourceManager.GetString("EventPropName_TagList", Culture);
        public static string EventPropName_Tags => ResourceManager.GetString("EventPropName_Tags", Culture);
        public static string EventPropName_Timestamp => ResourceManager.GetString("EventPropName_Timestamp", Culture);
        public static string FileFilter_AllRecorderFiles => ResourceManager.GetString("FileFilter_AllRecorderFiles", Culture);
        public static string FileFilter_BinaryFiles => ResourceManager.GetString("FileFilter_BinaryFiles", Culture);
        public static string FileFilter_ConfigFiles => ResourceManager.GetString("FileFilter_ConfigFiles", Culture);
        public static string FileFilter_LicenseFiles => ResourceManager.GetString("FileFilter_LicenseFiles", Culture);
        public static string FileFilter_TextFiles => ResourceManager.GetString("FileFilter_TextFiles", Culture);
        public static string FileFilter_XmlFiles => ResourceManager.GetString("FileFilter_XmlFiles", Culture);
        public static string FilterOp_Description_Contains => ResourceManager.GetString("FilterOp_Description_Contains", Culture);
        public static string FilterOp_Description_ElementOf => ResourceManager.GetString("FilterOp_Description_ElementOf", Culture);
        public static string FilterOp_Description_EqualTo => ResourceManager.GetString("FilterOp_Description_EqualTo", Culture);
        public static string FilterOp_Description_GreaterThan => ResourceManager.GetString("FilterOp_Description_GreaterThan", Culture);
        public static string FilterOp_Description_GreaterThanOrEqualTo => ResourceManager.GetString("FilterOp_Description_GreaterThanOrEqualTo", Culture);
        public static string FilterOp_Description_IsFalse => ResourceManager.GetString("FilterOp_Description_IsFalse", Culture);
        public static string FilterOp_Description_IsTrue => ResourceManager.GetString("FilterOp_Description_IsTrue", Culture);
        public static string FilterOp_Description_LessThan => ResourceManager.GetString("FilterOp_Description_LessThan", Culture);
        public static string FilterOp_Description_LessThanOrEqualTo => ResourceManager.GetString("FilterOp_Description_LessThanOrEqualTo", Culture);
        public static string FilterOp_Description_Matches => ResourceManager.GetString("FilterOp_Description_Matches", Culture);
        public static string FilterOp_Description_NotContains => ResourceManager.GetString("FilterOp_Description_NotContains", Culture);
        public static string FilterOp_Description_NotElementOf => ResourceManager.GetString("FilterOp_Description_NotElementOf", Culture);
        public static string FilterOp_Description_NotEqualTo => ResourceManager.GetString("FilterOp_Description_NotEqualTo", Culture);
        public static string FilterOp_Description_NotMatches => ResourceManager.GetString("FilterOp_Description_NotMatches", Culture);
        public static string InfoPanel_Title => ResourceManager.GetString("InfoPanel_Title", Culture);
        public static string Info_Licensed => ResourceManager.GetString("Info_Licensed", Culture);
        public static string Info_NotLicensed => ResourceManager.GetString("Info_NotLicensed", Culture);
        public static string Info_Version => ResourceManager.GetString("Info_Version", Culture);
        public static string MainWindow_Title => ResourceManager.GetString("MainWindow_Title", Culture);
        public static string Message_FileExists => ResourceManager.GetString("Message_FileExists", Culture);
        public static string PropDesc_CytezaRouting_MulticastAddress => ResourceManager.GetString("PropDesc_CytezaRouting_MulticastAddress", Culture);
        public static string PropDesc_CytezaTunneling_IPAddress => ResourceManager.GetString("PropDesc_CytezaTunneling_IPAddress", Culture);
        public static string PropDesc_CytezaTunneling_UseNAT => ResourceManager.GetString("PropDesc_CytezaTunneling_UseNAT", Culture);
        public static string PropDesc_Sink_ConnectionString => ResourceManager.GetString("PropDesc_Sink_ConnectionString", Culture);
        public static string PropDesc_Sink_DatabaseProvider => ResourceManager.GetString("PropDesc_Sink_DatabaseProvider", Culture);
        public static string PropDesc_Sink_FlushPeriod => ResourceManager.GetString("PropDesc_Sink_FlushPeriod", Culture);
        public static string PropDesc_Sink_TableName => ResourceManager.GetString("PropDesc_Sink_TableName", Culture);
        public static string PropDesc_Source_ConnectionString => ResourceManager.GetString("PropDesc_Source_ConnectionString", Culture);
        public static string PropDesc_Source_InterfaceMode => ResourceManager.GetString("PropDesc_Source_InterfaceMode", Culture);
        public static string PropDesc_Source_ReportBusload => ResourceManager.GetString("PropDesc_Source_ReportBusload", Culture);
        public static string PropName_CytezaRouting_MulticastAddress => ResourceManager.GetString("PropName_CytezaRouting_MulticastAddress", Culture);
        public static string PropName_CytezaTunneling_IPAddress => ResourceManager.GetString("PropName_CytezaTunneling_IPAddress", Culture);
        public static string PropName_CytezaTunneling_UseNAT => ResourceManager.GetString("PropName_CytezaTunneling_UseNAT", Culture);
        public static string PropName_Sink_ConnectionString => ResourceManager.GetString("PropName_Sink_ConnectionString", Culture);
        public static string PropName_Sink_DatabaseProvider => ResourceManager.GetString("PropName_Sink_DatabaseProvider", Culture);
        public static string PropName_Sink_FlushPeriod => ResourceManager.GetString("PropName_Sink_FlushPeriod", Culture);
        public static string PropName_Sink_TableName => ResourceManager.GetString("PropName_Sink_TableName", Culture);
        public static string PropName_Source_ConnectionString => ResourceManager.GetString("PropName_Source_ConnectionString", Culture);
        public static string PropName_Source_InterfaceMode => ResourceManager.GetString("PropName_Source_InterfaceMode", Culture);
        public static string PropName_Source_ReportBusload => ResourceManager.GetString("PropName_Source_ReportBusload", Culture);
        public static string QuickFilter_In => ResourceManager.GetString("QuickFilter_In", Culture);
        public static string QuickFilter_Match => ResourceManager.GetString("QuickFilter_Match", Culture);
        public static string QuickFilter_NotIn => ResourceManager.GetString("QuickFilter_NotIn", Culture);
        public static string QuickFilter_NotMatch => ResourceManager.GetString("QuickFilter_NotMatch", Culture);
        public static string RecordPanel_Title => ResourceManager.GetString("RecordPanel_Title", Culture);
        public static string RunDemo_Text => ResourceManager.GetString("RunDemo_Text", Culture);
        public static string Separator_Comma => ResourceManager.GetString("Separator_Comma", Culture);
        public static string Separator_Semicolon => ResourceManager.GetString("Separator_Semicolon", Culture);
        public static string Separator_Tab => ResourceManager.GetString("Separator_Tab", Culture);
        public static string SinkType_Database => ResourceManager.GetString("SinkType_Database", Culture);
        public static string SinkType_File => ResourceManager.GetString("SinkType_File", Culture);
        public static string SinkType_Syslog => ResourceManager.GetString("SinkType_Syslog", Culture);
        public static string UIDemo_Text => ResourceManager.GetString("UIDemo_Text", Culture);
    }
}
