/*
 * Gives a two-valued dialog outcome, where Ok is zero and therefore the default.
 */
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Multifloor
{
    public enum DialogResult
    {
        Ok,
        Cancel,
        OK = Ok,
    }
}
