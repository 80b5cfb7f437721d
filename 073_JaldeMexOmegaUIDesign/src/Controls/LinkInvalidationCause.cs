/*
 * Gives the two reasons a link is invalidated: it was added or updated, or it was removed.
 */
using System.Windows;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public enum LinkInvalidationCause
    {
        AddedOrUpdated,
        Removed
    }
}
