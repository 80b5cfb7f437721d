/*
 * Holds shared sheet instances in one place, along with the fixed limit of 65535 data rows.
 */
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile {
    public static class Excel {
        public static class Sheets {
            /// <summary>
            /// These are static fields shared by all callers, and they are replaceable because they
            /// are not readonly.
            /// </summary>
            public static CytezaSheet Cyteza = new CytezaSheet();
            public static TechnicalInfoSheet TechnicalInfos = new TechnicalInfoSheet();
            public static CytezaProdSheet CytezaProd = new CytezaProdSheet();
            public static ExtraInfoSheet ExtraInfos = new ExtraInfoSheet();
            public static ProductSheet Products = new ProductSheet();
            public static MarketAssignmentSheet MarketAssignments = new MarketAssignmentSheet();
            public static MarketLanguagesSheet MarketLanguages = new MarketLanguagesSheet();

            /// <summary>
            /// Each call builds a new array in a fixed order, starting with Cyteza.
            /// </summary>
            public static IEnumerable<Sheet> AllSheets { get {
                return new Sheet[] { Cyteza, TechnicalInfos, CytezaProd, ExtraInfos, Products, MarketAssignments, MarketLanguages };
            } }

            /// <summary>
            /// The same order as AllSheets but without the Cyteza sheet.
            /// </summary>
            public static IEnumerable<Sheet> AllVisibleSheets { get {
                return new Sheet[] { TechnicalInfos, CytezaProd, ExtraInfos, Products, MarketAssignments, MarketLanguages };
            } }
        }

        public static int MaxDataRows { get { return 65535; } }
    }
}
