/*
 * Exposes trades of one level, either an installation's top-level trades or one trade's
 * sub-trades, as Trade wrappers. Every add, delete and copy first checks write access on Root,
 * then builds a trade operation over the underlying objects. The operation is validated before it
 * runs, and execution happens only when validation succeeds. A failed validation throws
 * ValidationResultException with a key naming the operation and the full result. Objects created
 * by an operation are mapped back through ConvertDeagleToSdkObjectList, which keeps only those
 * belonging to this collection's level.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.ObjectModel.Operations.TradeOperations;
using Cyteza.Ets.ObjectModel.Project;
using DeagleProject = Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents collection of <see cref="Cyteza.Ets.Sdk.Project.Trade"/> level objects
    /// </summary>
    public sealed class TradeCollection : DomCollection, IEnumerable<Trade>
    {
        #region Construction

        /// <summary>
        /// Builds the collection over a trade collection that the parent owns.
        /// </summary>
        internal TradeCollection(DeagleProject.TradeCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Builds the collection over a reference collection of trades instead of an owned one.
        /// </summary>
        internal TradeCollection(RefCollection<DeagleProject.Trade> deagleCollection, DomObject parent)
            : base(deagleCollection, parent)
        {
        }

        #endregion // Construction

        #region Public properties

        /// <summary>
        /// Gets the parent of this collection object.
        /// </summary>
        public new DomObject Parent
        {
            get
            {
                // The parent is typed only as DomObject. ConvertDeagleToSdkObjectList tells an
                // installation apart from a trade by checking the parent's underlying object.
                return this.ParentInternal;
            }
        }

        /// <summary>
        /// Gets a <see cref="Trade"/> object with a cpecified index.
        /// </summary>
        public new Trade this[int index]
        {
            get
            {
                return (Trade)base[index];
            }
        }

        /// <summary>
        /// Gets a <see cref="Trade"/> object with a specified name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Trade this[string name]
        {
            get
            {
                // This is a linear scan with ordinal string equality, so the match is
                // case-sensitive. With duplicate names, the first trade enumerated is returned.
                var tradeQuery = from p in this
                                 where p.Name == name
                                 select p;

                var trade = tradeQuery.FirstOrDefault();
                if (trade != null)
                {
                    return trade;
                }
                else
                {
                    // A missing name throws instead of returning null.
                    throw new System.ArgumentOutOfRangeException(
                        "name", string.Format("No trade with name='{0}' exists", name));
                }
            }
        }

        #endregion // Public properties

        #region Implemenation of IEnumerable<Trade>

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Enumerates the contents of the collection. Don't use this method directly; it is used implicitly by C#'s foreach construct.
        /// </summary>
        /// <returns></returns>
        public new IEnumerator<Trade> GetEnumerator()
        {
            // Only InnerList entries that are Trade instances are yielded; any others are skipped.
            return this.InnerList.Values.OfType<Trade>().GetEnumerator();
        }
        #endregion

        #region Implementation of DomCollectionBase

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Unlike the other collections, the Trade wrapper receives only this collection, not a
            // separate parent.
            return new Trade((DeagleProject.Trade)deagleObject, this);
        }

        #endregion

        #region Adding trades

        /// <summary>
        /// Adds one or more named <see cref="Cyteza.Ets.Sdk.Project.Trade"/> objects to a <see cref="Cyteza.Ets.Sdk.Project.Project"/>.
        /// </summary>
        /// <param name="name">Name of the Trade</param>
        /// <param name="count">Number of trades to add. The names are appended with an underscore and a zero based running number if added in batches.</param>
        /// <returns></returns>
        public IEnumerable<Trade> Add(string name, ushort count)
        {
            // Write access is checked before the operation is built, so a denied write never
            // reaches validation.
            this.Root.ValidateWriteAccess(this);

            AddTradeOperation TradeConstruction = new AddTradeOperation(
                this.DeagleCollection as RefCollection<DeagleProject.Trade>, count, name, null);

            // This overload keeps the base ValidationResult type, while the other overloads cast
            // to TradeOperationValidationResult.
            ValidationResult result = TradeConstruction.Validate();

            if (result.Succeeded)
            {
                // ExecuteReturnCreated runs only on success. Its output is filtered so that only
                // trades created at this level are returned.
                return this.ConvertDeagleToSdkObjectList(TradeConstruction.ExecuteReturnCreated());
            }
            else
            {
                // The result is attached to the exception, so callers can inspect why validation
                // failed.
                throw new ValidationResultException(this.GetType(), "AddTradeValidationFailed", result);
            }
        }

        /// <summary>
        /// Adds a named <see cref="Cyteza.Ets.Sdk.Project.Trade"/> objects to a <see cref="Cyteza.Ets.Sdk.Project.Project"/>.
        /// </summary>
        /// <param name="name">Name of the Trade</param>
        /// <returns></returns>
        public IEnumerable<Trade> Add(string name)
        {
            this.Root.ValidateWriteAccess(this);

            AddTradeOperation TradeConstruction = new AddTradeOperation(
                this.DeagleCollection as RefCollection<DeagleProject.Trade>, name, null);

            // The explicit cast throws InvalidCastException if Validate returns a result of
            // another type.
            TradeOperationValidationResult result = (TradeOperationValidationResult)TradeConstruction.Validate();

            if (result.Succeeded)
            {
                return this.ConvertDeagleToSdkObjectList(TradeConstruction.ExecuteReturnCreated());
            }
            else
            {
                throw new ValidationResultException(this.GetType(), "AddTradeValidationFailed", result);
            }
        }

        /// <summary>
        /// Adds an anonymous system name <see cref="Cyteza.Ets.Sdk.Project.Trade"/> object to a <see cref="Cyteza.Ets.Sdk.Project.Project"/>
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Trade> Add()
        {
            this.Root.ValidateWriteAccess(this);

            // Passing a null name and a count of 1 asks the operation for exactly one trade with
            // no name supplied.
            AddTradeOperation TradeConstruction = new AddTradeOperation(this.DeagleCollection as RefCollection<DeagleProject.Trade>, 1, null, null);

            TradeOperationValidationResult result = (TradeOperationValidationResult)TradeConstruction.Validate();

            if (result.Succeeded)
            {
                // The returned list is filtered to this level, just like the named overloads.
                return this.ConvertDeagleToSdkObjectList(TradeConstruction.ExecuteReturnCreated());
            }
            else
            {
                throw new ValidationResultException(this.GetType(), "AddTradeValidationFailed", result);
            }
        }

        #endregion // Adding trades

        #region Deleting trades

        /// <summary>
        /// Deletes a single <see cref="Cyteza.Ets.Sdk.Project.Trade"/> object
        /// </summary>
        /// <param name="trade">Instance of Trade to be deleted</param>
        public void Delete(Trade trade)
        {
            this.Root.ValidateWriteAccess(this);

            // A null trade throws NullReferenceException here. If the wrapped object is not an
            // underlying Trade, the as-cast passes null to the operation.
            DeleteTradeOperation deleteTrade = new DeleteTradeOperation(trade.DeagleObject as DeagleProject.Trade, null);

            TradeOperationValidationResult result = (TradeOperationValidationResult)deleteTrade.Validate();

            if (result.Succeeded)
            {
                // Delete returns nothing, so the Execute variant is used here rather than
                // ExecuteReturnCreated.
                deleteTrade.Execute();
            }
            else
            {
                throw new ValidationResultException(this.GetType(), "DeleteTradeValidationFailed", result);
            }
        }

        /// <summary>
        /// Deletes one of more <see cref="Cyteza.Ets.Sdk.Project.Trade"/> objects
        /// </summary>
        /// <param name="trades">List of Trade objects to delete</param>
        public void Delete(IEnumerable<Trade> trades)
        {
            this.Root.ValidateWriteAccess(this);

            // Wrapped objects that are not underlying trades are dropped silently by OfType.
            // ToList materializes the input once, and the whole batch is then validated and
            // executed as a single operation.
            DeleteTradeOperation deleteTrade = new DeleteTradeOperation(trades.Select(p => p.DeagleObject).OfType<DeagleProject.Trade>().ToList(), null);

            TradeOperationValidationResult result = (TradeOperationValidationResult)deleteTrade.Validate();

            if (result.Succeeded)
            {
                deleteTrade.Execute();
            }
            else
            {
                throw new ValidationResultException(this.GetType(), "DeleteTradeValidationFailed", result);
            }
        }
        #endregion // Deleting trades

        #region Copying

        /// <summary>
        /// Copies one or more source <see cref="Cyteza.Ets.Sdk.Project.Trade"/> objects and pastes it into the parent object <see cref="Cyteza.Ets.Sdk.Project.Project"/>.
        /// </summary>
        /// <param name="sourceTrades">Source Trade level objects to copy</param>
        /// <param name="copyCount">Number of copies to be created. Note, the copies will be numbered according to existing trade structure in the project.</param>
        /// <returns></returns>
        public IEnumerable<Trade> Copy(IEnumerable<Trade> sourceTrades, ushort copyCount)
        {
            this.Root.ValidateWriteAccess(this);

            // The copy target is the owner of the underlying collection, so copies are placed
            // under the same installation or trade that owns this collection. If that owner is not
            // a ProjectRelatedDomObject, the as-cast passes null.
            CopyTradesOperation tradeCopy = new CopyTradesOperation(
                this.ConvertSdkToDeagleList(sourceTrades), ((Cyteza.Ets.ObjectModel.DomObject)this.DeagleCollection).ParentInternal as ProjectRelatedDomObject, copyCount, null, null);

            TradeOperationValidationResult result = (TradeOperationValidationResult)tradeCopy.Validate();

            if (result.Succeeded)
            {
                // Only copies whose parent is this collection's owner come back. Any nested trades
                // created inside the copies are left out.
                return this.ConvertDeagleToSdkObjectList(tradeCopy.ExecuteReturnCreated());
            }
            else
            {
                throw new ValidationResultException(this.GetType(), "CopyTradeValidationFailed", result);
            }
        }

        /// <summary>
        /// Copies one or more source <see cref="Cyteza.Ets.Sdk.Project.Trade"/> objects and pastes it into the parent object <see cref="Cyteza.Ets.Sdk.Project.Project"/>.
        /// </summary>
        /// <param name="sourceTrades">Source Trade level objects to copy</param>
        /// <param name="copyCount">Number of copies to be created. Note, the copies will be numbered according to existing trade structure in the project.</param>
        /// <param name="groupAddressStrategy">Copies GA range by the size of the copied content</param>
        /// <returns></returns>
        public IEnumerable<Trade> Copy(IEnumerable<Trade> sourceTrades, ushort copyCount, GroupAddressStrategy groupAddressStrategy)
        {
            this.Root.ValidateWriteAccess(this);

            // This is the same as the other Copy, except that groupAddressStrategy is passed
            // through its Convert method instead of null.
            CopyTradesOperation tradeCopy = new CopyTradesOperation(this.ConvertSdkToDeagleList(sourceTrades), ((Cyteza.Ets.ObjectModel.DomObject)this.DeagleCollection).ParentInternal as ProjectRelatedDomObject, copyCount, groupAddressStrategy.Convert(), null);

            TradeOperationValidationResult result = (TradeOperationValidationResult)tradeCopy.Validate();

            if (result.Succeeded)
            {
                return this.ConvertDeagleToSdkObjectList(tradeCopy.ExecuteReturnCreated());
            }
            else
            {
                throw new ValidationResultException(this.GetType(), "CopyTradeValidationFailed", result);
            }
        }

        #endregion // Copying

        #region Private implementation
        /// <summary>
        /// Source order is kept, one underlying trade per SDK trade. A null element throws
        /// NullReferenceException.
        /// </summary>
        private IList<DeagleProject.Trade> ConvertSdkToDeagleList(IEnumerable<Trade> sdkObjectList)
        {
            IList<DeagleProject.Trade> returnList = new List<DeagleProject.Trade>();

            foreach (Trade sdkObject in sdkObjectList)
            {
                returnList.Add(sdkObject.TypedDeagleObject);
            }

            return returnList;
        }
        /// <summary>
        /// Keeps only the created trades that belong directly to this collection. For example, if
        /// the created list holds a new top-level trade T and its sub-trade S, a collection owned
        /// by the installation returns only T, because S.ParentTrade is T and not null.
        /// </summary>
        private IList<Trade> ConvertDeagleToSdkObjectList(IEnumerable<Cyteza.Ets.ObjectModel.DomObject> deagleObjectList)
        {
            IList<Trade> returnList = new List<Trade>();

            foreach (Cyteza.Ets.ObjectModel.DomObject domObject in deagleObjectList)
            {
                // A created object that is not an underlying Trade gives null from the as-cast,
                // and reading ParentTrade then throws NullReferenceException.
                if ((this.Parent.DeagleObject == (domObject as DeagleProject.Trade).ParentTrade) ||
                    (((this.Parent.DeagleObject is DeagleProject.Installation &&
                     (domObject as DeagleProject.Trade).ParentTrade == null))))
                {
                    // The SDK wrapper is resolved through the base indexer, which is keyed by the
                    // underlying object.
                    returnList.Add(base[domObject] as Trade);
                }
            }

            return returnList;
        }

        #endregion // Private implementation
    }
}
