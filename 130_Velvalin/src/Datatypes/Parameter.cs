/*
 * Describes one configurable parameter: its ID, label, numeric range, localization flag and a
 * value type. The type defaults to Text until SetParameterType sets it from a type name.
 */
using System;

namespace Velvalin.Datatypes
{
    public class Parameter
    {
        #region [ Variables ]

        private ParameterType type;

        #endregion

        public Parameter()
        {
            type = ParameterType.Text;
        }

        #region [ Properties ]

        #region [ Public ]

        public string ID { get; internal set; }
        public string Text { get; internal set; }
        public ParameterType Type { get { return type; } }
        public double MinValue { get; internal set; }
        public double MaxValue { get; internal set; }
        public bool UseL10N { get; internal set; }

        #endregion
        #endregion

        /// <summary>
        /// Matches the name case-insensitively, so "Boolean" gives Bool, while an unknown name such
        /// as "date" gives None. A null value throws on ToLower.
        /// </summary>
        public void SetParameterType(string value)
        {
            switch (value.ToLower())
            {
                default: type = ParameterType.None; break;
                case "text": type = ParameterType.Text; break;
                case "integer": type = ParameterType.Integer; break;
                case "float": type = ParameterType.Float; break;
                case "icon": type = ParameterType.Icon; break;
                case "boolean": type = ParameterType.Bool; break;
                case "select": type = ParameterType.Select; break;
            }
        }

        /// <summary>
        /// Formats the parameter as its text followed by the ID in brackets, e.g. "Speed [p1]".
        /// </summary>
        public override string ToString()
        {
            return this.Text + " [" + this.ID + "]";
        }

        #region [ Enumeration ]

        /// <summary>
        /// Stored as a byte; None is the result for any unrecognized type name.
        /// </summary>
        public enum ParameterType : byte
        {
            None = 0,
            Text = 1,
            Integer = 2,
            Float = 3,
            Icon = 4,
            Bool = 5,
            Select = 6
        }

        #endregion
    }
}
