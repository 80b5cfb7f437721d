/*
 * Wraps an add-in activation contract and passes each AddInActivated call straight through to it,
 * so this adapter can stand in wherever that contract is expected.
 */
using System.AddIn.Pipeline;
using Cyteza.Ets.Sdk.AddIns.Contracts;
using System.AddIn.Contract;

namespace Cyteza.Ets.Sdk.AddIns.AddInSideAdapters
{
    public class AddInActivationAdapter : ContractBase, Cyteza.Ets.Sdk.AddIns.Contracts.IAddInActivation
    {
        /// <summary>
        /// The wrapped contract, set once in the constructor.
        /// </summary>
        private Cyteza.Ets.Sdk.AddIns.Contracts.IAddInActivation contract;
        internal AddInActivationAdapter(Cyteza.Ets.Sdk.AddIns.Contracts.IAddInActivation contractAddInActivation)
        {
            this.contract = contractAddInActivation;
        }
        public void AddInActivated()
        {
            this.contract.AddInActivated();
        }
    }
}
