/*
 * Obsolete contract that returns an array of ColumnDescriptor entries for extra monitor columns.
 */
using System;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    [Obsolete("Not supported any more in ETS 6.2 and higher")]
    public interface IMonitorAddInSpecifyAdditionalColumns
    {
        ColumnDescriptor[] GetMonitorColumns();
    }
}
