/*
 * A view of a telegram as display strings, such as timestamp, addresses, names and priority, plus
 * a nullable routing counter and the raw bytes. It also carries obsolete members for styling and
 * additional columns.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface ITelegram
    {
        /// <summary>
        /// Each string property keeps a getter that can be read without warnings, while only its
        /// setter carries Obsolete, so any assignment raises a compiler warning.
        /// </summary>
        string TimestampLocal { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string Service { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string Flags { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string Priority { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string SourceAddress { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string SourceName { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string SourceDescription { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string DestinationAddress { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string DestinationName {get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string DestinationDescription { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        /// <summary>
        /// Nullable, so a telegram may have no routing counter value.
        /// </summary>
        int? RoutingCounter { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string Type { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string DataPointTypeName { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string Info { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string Iack { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        string MediumInfo { get; [Obsolete("Not supported anymore in ETS 6.2 and higher")] set; }
        /// <summary>
        /// This is the only member with no setter, so callers cannot replace the byte array through
        /// this interface.
        /// </summary>
        byte[] RawData { get; }

        /// <summary>
        /// From here down, whole properties are obsolete, getters included, unlike the setter-only
        /// attributes above.
        /// </summary>
        [Obsolete("Not supported anymore in ETS 6.2 and higher")]
        Brush BackgroundBrush { get; set; }
        [Obsolete("Not supported anymore in ETS 6.2 and higher")]
        Brush ForegroundBrush { get; set; }
        [Obsolete("Not supported anymore in ETS 6.2 and higher")]
        FontStyle FontStyle { get; set; }
        [Obsolete("Not supported anymore in ETS 6.2 and higher")]
        FontWeight FontWeight { get; set; }
        [Obsolete("Not supported anymore in ETS 6.2 and higher")]
        string[] AdditionalColumns { get; set; }
    }
}
