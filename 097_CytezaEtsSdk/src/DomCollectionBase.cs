/*
 * Base for SDK collections that wrap a read-only object-model collection. Wrapper objects are held
 * in a dictionary keyed by the underlying object's ID, so finding the SDK wrapper for an
 * object-model object is a lookup by Id. Count and enumeration reflect only the wrappers in that
 * dictionary, not the wrapped collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk
{
    public abstract class DomCollectionBase : DomObject, IEnumerable
    {
        private readonly ObjectModel.ReadOnlyDomCollection _deagleCollection;
        private readonly Dictionary<ObjectModel.ID, DomObject> _innerList;

        internal DomCollectionBase(ObjectModel.ReadOnlyDomCollection deagleCollection, DomObject parentObject, DomCollectionBase parentCollection)
            : base(deagleCollection, parentObject, parentCollection)
        {
            _deagleCollection = deagleCollection;
            // The capacity is only presized from the wrapped collection's count; the dictionary
            // starts empty.
            _innerList = new Dictionary<ObjectModel.ID, DomObject>(deagleCollection.Count);
        }

        public int Count
        {
            get
            {
                return _innerList.Count;
            }
        }

        internal DomObject this[ObjectModel.DomObject deagleObject]
        {
            get
            {
                DomObject result;

                // Throws ArgumentException rather than returning null when no wrapper is stored
                // under the object's Id.
                if (_innerList.TryGetValue(deagleObject.Id, out result))
                {
                    return result;
                }

                throw new ArgumentException(String.Format("No SDK.DomObject for DeagleObject='{0}' found", deagleObject));
            }
        }

        internal ObjectModel.ReadOnlyDomCollection DeagleCollection
        {
            get
            {
                return _deagleCollection;
            }
        }

        internal Dictionary<ObjectModel.ID, DomObject> InnerList
        {
            get
            {
                return _innerList;
            }
        }

        protected DomObject this[Int32 index]
        {
            get
            {
                // ElementAt walks the dictionary on each call, and the position follows Dictionary
                // enumeration order, which is not defined as insertion order.
                return _innerList.ElementAt(index).Value;
            }
        }
        
        public IEnumerator<DomObject> GetEnumerator()
        {
            return _innerList.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal bool ContainsDeagleObject(ObjectModel.DomObject domObject)
        {
            // Scans all wrappers and compares DeagleObject with ==, unlike the indexer, which
            // looks up by Id.
            return (_innerList.Values.Where(p => p.DeagleObject == domObject).FirstOrDefault() != default(DomObject));
        }

        internal virtual bool IsValidDeagleObject(ObjectModel.DomObject deagleObject)
        {
            return true;
        }
    }
}
