/*
 * Classifies a zone as a top-level zone, a sub-zone, or one not yet placed. Zone has value 0, so
 * it is the default of an unset ZoneType, and an unplaced zone must be marked explicitly.
 */
using JaldeMex.jalneTix.Common.Toolkit.Domain;
using JaldeMex.jalneTix.Common.Toolkit;
using JaldeMex.jalneTix.Common.Services.Wpf;
using JaldeMex.jalneTix.Common.Services.Wpf.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JaldeMex.jalneTix.Common.ThirdPartyClasses;
using JaldeMex.Omega.UI.Design.Controls;
using JaldeMex.Omega.UI.Design.Reports;

namespace JaldeMex.Omega.UI.Design.Domains
{
    public enum ZoneType
    {
        Zone,
        SubZone,
        NotPlacedYet
    }
}
