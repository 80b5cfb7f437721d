/*
 * Gives the two reasons a link is invalidated: it was added or updated, or it was removed.
 */
using JaldeMex.jalneTix.Common.Services.Wpf;
using JaldeMex.jalneTix.Common.Toolkit.Domain;
using System.Windows;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public enum LinkInvalidationCause
    {
        AddedOrUpdated,
        Removed
    }
}
