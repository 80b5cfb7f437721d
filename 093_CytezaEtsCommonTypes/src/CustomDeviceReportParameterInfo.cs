using System;

namespace Cyteza.Ets.Common.Types
{
    /// <summary>
    /// Contains information about the information to be shown in project report. 
    /// </summary>
    public class CustomDeviceReportParameterInfo
    {
        #region Nested Types

        /// <summary>
        /// Types of report information
        /// </summary>
        public enum InfoTypes
        {
            /// <summary>
            /// Value has name and value.
            /// </summary>
            LabelValue = 0,
            /// <summary>
            /// Value is a header for device channel.
            /// </summary>
            ChannelHeader = 1,
            /// <summary>
            /// Value is a header of device page.
            /// </summary>
            PageHeader
        }
        #endregion
        #region Private Fields
        private readonly InfoTypes _infoType;
        private LabelValuePair _labelValuePair;
        #endregion
        #region Public Methods

        /// <summary>
        /// Gets type of parameter. 
        /// </summary>
        public InfoTypes InfoType
        {
            get { return _infoType; }
        }

        /// <summary>
        /// Gets the label.
        /// </summary>
        public string Label
        {
            get { return _labelValuePair.Label; }
        }

        /// <summary>
        /// Tells whether the info is of page header type.
        /// </summary>
        public bool IsPageHeader { get { return _infoType == InfoTypes.PageHeader; } }

        /// <summary>
        /// Tells whether the info is of channel header type.
        /// </summary>
        public bool IsChannelHeader { get { return _infoType == InfoTypes.ChannelHeader; } }

        /// <summary>
        /// Gets the value of the info.
        /// </summary>
        public object Value { get { return _labelValuePair.Value; } }

        /// <summary>
        /// Returns the filtered and possibly formatted and presented value
        /// expressed in string. Expression of the value is as it was set to
        /// the EtsUi to show or otherwise the value is serialized to string.
        /// The value in this member is semantically similar with what user sees
        /// if the value is shown in ETS user interface.
        /// </summary>
        public string ValueAsString { get { return _labelValuePair.ValueAsString; } }

        /// <summary>
        /// Constructor is preserved only for internal use because this way can cause
        /// invalid combination.
        /// </summary>
        /// <param name="infoType">Type of information.</param>
        /// <param name="label">Informative label string for the information.</param>
        /// <param name="value">The value for the given label.</param>
        public CustomDeviceReportParameterInfo(InfoTypes infoType, string label, object value)
        {
            if (label == null)
            {
                throw new ArgumentNullException("label");
            }

            _infoType = infoType;
            _labelValuePair = infoType == InfoTypes.LabelValue ? new LabelValuePair(label, value) : new LabelValuePair(label, null);
        }

        /// <summary>
        /// Creates information about page header type of information.
        /// </summary>
        /// <param name="label">The value of the header.</param>
        public static CustomDeviceReportParameterInfo CreatePageHeader(string label)
        {
            return new CustomDeviceReportParameterInfo(InfoTypes.PageHeader, label, null);
        }

        /// <summary>
        /// Creates information about channel header type of information.
        /// </summary>
        /// <param name="label">The value of the header.</param>
        public static CustomDeviceReportParameterInfo CreateChannelHeader(string label)
        {
            return new CustomDeviceReportParameterInfo(InfoTypes.ChannelHeader, label, null);
        }

        /// <summary>
        /// Creates information about label - value pair type of information. 
        /// </summary>
        /// <param name="label">Label of the entry.</param>
        /// <param name="value">Value of entry.</param>
        public static CustomDeviceReportParameterInfo CreateLabelValue(string label, object value)
        {
            return new CustomDeviceReportParameterInfo(InfoTypes.LabelValue, label, value);
        }
        #endregion
    }
}
