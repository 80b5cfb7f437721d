/*
 * Text field view model that validates its content through IDataErrorInfo against the chosen
 * format and the Min and Max bounds. The indexer computes the message afresh on each query, and
 * HasErrors reuses it for the Content column. For Int and Float formats, Min and Max bound the
 * parsed number. For any other format they bound the character count.
 */
using Welsaria.Omega.Core.Library.ParameterTypes;
using System;
using System.ComponentModel;

namespace JaldeMex.Omega.Common.Controls
{
    public class TextInput : Input, IDataErrorInfo
    {
        protected string content;
        private double min;
        private double max;

        public DataFormat Format { get; set; }

        public string Content
        {
            get => content;
            set
            {
                if (content != value)
                {
                    content = value;
                    OnPropertyChanged(nameof(Content));
                }
            }
        }

        public double Min
        {
            get => min;
            set
            {
                if (!min.Equals(value))
                {
                    min = value;
                    OnPropertyChanged(nameof(Min));
                }
            }
        }

        public double Max
        {
            get => max;
            set
            {
                if (!max.Equals(value))
                {
                    max = value;
                    OnPropertyChanged(nameof(Max));
                }
            }
        }

        #region IDataErrorInfo members

        public string Error => null;

        public bool HasErrors
        {
            get
            {
                // True whenever the indexer yields a non-empty message for Content.
                return !string.IsNullOrEmpty(this["Content"]);
            }
        }

        /// <summary>
        /// Only the Content column is checked; every other name yields null, meaning no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "Content")
                {
                    // Empty content is an error in every format, even when Min is zero, so a new
                    // input starts out invalid.
                    if (string.IsNullOrEmpty(Content))
                    {
                        return Resources.Resources_Controls.txtErrorParamEmpty;
                    }
                    else
                    {
                        if (Format == DataFormat.Int)
                        {
                            if (!int.TryParse(Content, out int value))
                            {
                                return Resources.Resources_Controls.txtErrorParamInteger;
                            }
                            // Example: with Min 1, Max 10 and content "12", the parsed 12 exceeds
                            // 10 and yields the range message filled with 1 and 10.
                            if (value > Max || value < Min)
                            {
                                return string.Format(Resources.Resources_Controls.txtErrorParamRange, Min, Max);
                            }
                        }
                        else if (Format == DataFormat.Float)
                        {
                            // Parsing follows the current culture's number format.
                            if (!float.TryParse(Content, out float value))
                            {
                                return Resources.Resources_Controls.txtErrorParamFloat;
                            }
                            if (value > Max || value < Min)
                            {
                                return string.Format(Resources.Resources_Controls.txtErrorParamRange, Min, Max);
                            }
                        }
                        else if (content.Length < Min || content.Length > Max)
                        {
                            return string.Format(Resources.Resources_Controls.txtErrorParamLength, Min, Max);
                        }
                    }
                }
                return null;
            }
        }

        #endregion

        public TextInput(string labelValue, string description, bool isReadOnly) :
            base(labelValue, description, isReadOnly)
        {
            // Assigned through the setter, so Content starts as an empty string rather than null.
            Content = "";
        }
    }
}
