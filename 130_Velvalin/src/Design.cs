/*
 * Reads which of seven numbered designs are enabled from the attributes of an XML element and
 * keeps the result in static state: an ID, a Selection of seven flags and a read-only list of
 * enabled design names. DetermineDesigns is the entry point; it parses the attributes, stores the
 * flags and then derives the name list from them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace Velvalin
{
    /// <summary>
    /// Static holder only; the private constructor keeps it from being instantiated.
    /// </summary>
    public sealed class Design
    {
        /// <summary>
        /// Seven flags indexed 0 to 6; any other index throws from the underlying array.
        /// </summary>
        public class Selection
        {
            // Constants ======================================================
            public const Byte Number = 7;

            // Fields =========================================================
            private Boolean[] values = new Boolean[7];

            // Properties =====================================================
            public Boolean this[int index]
            {
                get { return values[index]; }
                set { values[index] = value; }
            }
            public Boolean Any { get { return values[0] || values[1] || values[2] || values[3] || values[4] || values[5] || values[6]; } }
            /// <summary>
            /// IsQC covers only flags 1 to 4, so flags 0, 5 and 6 count for Any but not for IsQC.
            /// </summary>
            public Boolean IsQC { get { return values[1] || values[2] || values[3] || values[4]; } }

            // Methods ========================================================
            public Boolean IsSelected(String design)
            {
                // Names outside the seven constants, null included, fall to the default and return
                // false.
                switch (design)
                {
                    case Design.Name0:
                        return values[0];
                    case Design.Name1:
                        return values[1];
                    case Design.Name2:
                        return values[2];
                    case Design.Name3:
                        return values[3];
                    case Design.Name4:
                        return values[4];
                    case Design.Name5:
                        return values[5];
                    case Design.Name6:
                        return values[6];
                    default:
                        return false;
                }
            }
        }

        // Constants ==========================================================
        public const String Name0 = "design_0";
        public const String Name1 = "design_1";
        public const String Name2 = "design_2";
        public const String Name3 = "design_3";
        public const String Name4 = "design_4";
        public const String Name5 = "design_5";
        public const String Name6 = "design_6";

        // Fields =============================================================
        private static readonly List<String> designs = new List<String>();

        // Properties =========================================================
        public static Int32 ID { get; private set; }
        /// <summary>
        /// Wraps the private list, so names added later by PrepareDesigns show through without a
        /// new wrapper.
        /// </summary>
        public static ReadOnlyCollection<String> Designs { get; private set; }
        public static Design.Selection UseDesign { get; private set; }

        // Constructors =======================================================
        static Design()
        {
            Designs = new ReadOnlyCollection<String>(designs);
            UseDesign = new Design.Selection();
        }
        private Design() { }

        // Methods ============================================================
        internal static void DetermineDesigns(XmlReader xml)
        {
            // A missing or non-numeric id leaves ID unchanged.
            SetID(xml.GetAttribute("id"));

            Boolean[] selections = new Boolean[7];
            for (int i = 0; i < selections.Length; i++)
            {
                Boolean parsed;
                // A missing attribute, or any text other than true or false in any letter case,
                // leaves that flag false.
                if (Boolean.TryParse(xml.GetAttribute("design_" + i), out parsed))
                {
                    selections[i] = parsed;
                }
            }

            SetSelections(selections);
            PrepareDesigns();
        }

        private static void SetID(String identifier)
        {
            Int32 parsed;
            if (Int32.TryParse(identifier, out parsed))
            {
                ID = parsed;
            }
        }
        private static void SetSelections(Boolean[] selections)
        {
            // set ui selections
            for (Int32 i = 0; i < selections.Length; i++)
            {
                UseDesign[i] = selections[i];
            }
        }
        private static void PrepareDesigns()
        {
            for (Int32 i = 0; i < 7; i++)
            {
                if (UseDesign[i])
                {
                    // Builds the same strings as Name0 to Name6. The list is not cleared first, so
                    // each call appends after names already present.
                    designs.Add("design_" + i);
                }
            }
        }
    }
}
