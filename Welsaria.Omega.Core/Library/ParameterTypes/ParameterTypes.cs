/*
 * The definition of a device or channel parameter and of the value type it takes: a list of
 * items, a range of numbers or a text, or a check box (a two-item list).
 */
using System.Collections.Generic;
using Welsaria.Omega.Core.Library.Commons;

namespace Welsaria.Omega.Core.Library.ParameterTypes
{
    public enum DataFormat
    {
        Int,
        Dec,
        Float,
        String,
        Text,
        Image,
        ZigbeeDecimal2,
        ZigbeeIlluminance,
    }

    public enum ParameterTypeType
    {
        List,
        Range,
    }

    public class ListItem : LibraryItem
    {
        public string Value { get; set; }
        public bool IsBasic { get; set; }
    }

    public class ListParameter
    {
        public List<ListItem> Items { get; } = new List<ListItem>();
    }

    public class RangeParameter
    {
        public DataFormat Format { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
    }

    public class ParameterType : LibraryItem
    {
        public ParameterTypeType Type { get; set; }
        public ListParameter ListParameter { get; set; }
        public RangeParameter RangeParameter { get; set; }
        public string Unit { get; set; }

        /// <summary>
        /// A type without a list or a range carries no value the user sets.
        /// </summary>
        public bool IsDummy => ListParameter == null && RangeParameter == null;

        /// <summary>
        /// A list of exactly two items is shown as a check box.
        /// </summary>
        public bool IsCheckBox => Type == ParameterTypeType.List && ListParameter?.Items.Count == 2;
    }

    public class ParameterDefinition : LibraryItem
    {
        public ParameterType Type { get; set; }
        public string DefaultValue { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsReadOnly { get; set; }
        public bool IsLockedForScene { get; set; }

        /// <summary>
        /// The picture a parameter of picture format shows (a label's background ...), or null.
        /// </summary>
        public byte[] Image { get; set; }

        /// <summary>
        /// Shown in the simple (basic) design.
        /// </summary>
        public bool IsBasic { get; set; }
    }
}
