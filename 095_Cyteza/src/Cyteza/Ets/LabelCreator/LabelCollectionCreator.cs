/*
 * Chooses the LabelCollection constructor that matches the type of the current UI selection. The
 * caller supplies the selected objects and the type of the selection. CanCreate reports whether
 * Create handles that type. Create filters the objects with OfType to the item type the chosen
 * constructor takes, so objects of any other type are silently dropped. CanCreate and Create list
 * the same thirteen types, so adding a type means changing both. The filtered sequence is deferred
 * and is first enumerated inside the LabelCollection constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.UI;

namespace Cyteza.Ets.LabelCreator
{
    public class LabelCollectionCreator
    {
        /// <summary>
        /// Compared by exact type equality, so a type that merely derives from or implements a
        /// listed interface does not match.
        /// </summary>
        private Type uiType;

        private IEnumerable<IUIObject> uiObjects;

        private string imagePath;

        public LabelCollectionCreator(IEnumerable<IUIObject> uiObjects, Type uiType, string imagePath)
        {
            this.uiType = uiType;
            this.uiObjects = uiObjects;
            this.imagePath = imagePath;
        }

        public bool CanCreate
        {
            get
            {
                // Each listed type has a branch in Create. Any other type makes Create throw.
                if (uiType == typeof(IAreaCollection) ||
                    uiType == typeof(IArea) ||
                    uiType == typeof(IDeviceCollection) ||
                    uiType == typeof(IDevice) ||
                    uiType == typeof(IBuildingPartCollection) ||
                    uiType == typeof(IBuildingPart) ||
                    uiType == typeof(ITradeCollection) ||
                    uiType == typeof(ITrade) ||
                    uiType == typeof(IGroupAddress) ||
                    uiType == typeof(IGroupRangeCollection) ||
                    uiType == typeof(IGroupRange) ||
                    uiType == typeof(ILine) ||
                    uiType == typeof(IAssociation))
                {
                    return true;
                }
                return false;
            }
        }

        public LabelCollection Create()
        {
            if (uiType == typeof(IAreaCollection))
            {
                // A collection selection is filtered to IArea, the same as a single area, so the
                // objects are read as areas rather than as area collections.
                return new LabelCollection(uiObjects.OfType<IArea>(), imagePath);
            }
            if (uiType == typeof(IArea))
            {
                return new LabelCollection(uiObjects.OfType<IArea>(), imagePath);
            }
            if (uiType == typeof(IDeviceCollection))
            {
                // Both device selection types are handled as plain devices.
                return new LabelCollection(uiObjects.OfType<IDevice>(), imagePath);
            }
            if (uiType == typeof(IDevice))
            {
                return new LabelCollection(uiObjects.OfType<IDevice>(), imagePath);
            }
            if (uiType == typeof(IBuildingPartCollection))
            {
                return new LabelCollection(uiObjects.OfType<IBuildingPart>(), imagePath);
            }
            if (uiType == typeof(IBuildingPart))
            {
                return new LabelCollection(uiObjects.OfType<IBuildingPart>(), imagePath);
            }
            if (uiType == typeof(ITradeCollection))
            {
                // Trade selections are read as ITrade items whether the type is the trade or the
                // trade collection.
                return new LabelCollection(uiObjects.OfType<ITrade>(), imagePath);
            }
            if (uiType == typeof(ITrade))
            {
                return new LabelCollection(uiObjects.OfType<ITrade>(), imagePath);
            }
            if (uiType == typeof(IGroupAddress))
            {
                // IGroupAddress has no collection counterpart in this list.
                return new LabelCollection(uiObjects.OfType<IGroupAddress>(), imagePath);
            }
            if (uiType == typeof(IGroupRangeCollection))
            {
                // Group range collections are filtered to IGroupRange, which uses the group range
                // constructor rather than the one taking IGroupRangeCollection.
                return new LabelCollection(uiObjects.OfType<IGroupRange>(), imagePath);
            }
            if (uiType == typeof(IGroupRange))
            {
                return new LabelCollection(uiObjects.OfType<IGroupRange>(), imagePath);
            }
            if (uiType == typeof(ILine))
            {
                return new LabelCollection(uiObjects.OfType<ILine>(), imagePath);
            }
            if (uiType == typeof(IAssociation))
            {
                return new LabelCollection(uiObjects.OfType<IAssociation>(), imagePath);
            }

            // Reached only when CanCreate is false, so callers check CanCreate first.
            throw new NotImplementedException(String.Format("The type {0} is not implemented", uiType));
        }
    }
}
