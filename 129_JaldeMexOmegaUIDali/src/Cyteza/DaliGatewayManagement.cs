/*
 * Declares the gateway initialisation options and the contract the group view model uses to get a
 * DaliCytezaHelper for a gateway address.
 */
using System.Windows.Threading;
using Cyteza.Falcon;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.UI.Dali.Controls;

namespace JaldeMex.Omega.UI.Dali.Cyteza
{
    public enum DaliGatewayInitializeOptions
    {
        NewInstallation,

        PostInstallation
    }

    public interface IDaliCytezaHelperManager
    {
        DaliCytezaHelper GetOrCreateHelper(string address);
    }
}
