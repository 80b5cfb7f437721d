/*
 * Classifies a zone as a top-level zone, a sub-zone, or one not yet placed. Zone has value 0, so
 * it is the default of an unset ZoneType, and an unplaced zone must be marked explicitly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JaldeMex.Omega.UI.Design.Controls;

namespace JaldeMex.Omega.UI.Design.Domains
{
    public enum ZoneType
    {
        Zone,
        SubZone,
        NotPlacedYet,
        SubDomain = SubZone,
        Meter,
    }
}
