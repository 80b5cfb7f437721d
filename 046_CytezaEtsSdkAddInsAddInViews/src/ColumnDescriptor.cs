/*
 * Holds a caption and an integer width for one column; the Obsolete attribute makes any use raise
 * a compiler warning.
 */
using System;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    [Obsolete("Not supported any more in ETS 6.2 and higher")]
    public class ColumnDescriptor
    {
        public string Caption { get; set; }
        public int Width { get; set; }
    }
}
