/*
 * Exposes the unions of an application program as a typed, read-only collection. CreateInstance
 * turns each object-model union into a Union wrapper owned by this collection. The index and the
 * enumerator hand those wrappers back typed, and Parent casts the owner back to the program.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ParameterUnionCollection : DomCollection, IEnumerable<Union>
    {
        #region Constructors

        internal ParameterUnionCollection(Cyteza.Ets.ObjectModel.Product.ParameterUnionCollection deagleCollection, ApplicationProgram parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        #endregion

        #region Public properties

        #region Indexers

        public Union this[int index]
        {
            get
            {
                return (Union) base[index];
            }
        }

        #endregion

        public ApplicationProgram Parent
        {
            get
            {
                return (ApplicationProgram)this.ParentInternal;
            }
        }
        
        #endregion

        #region Internal methods

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Uses as, so an object that is not a union reaches the Union constructor as null
            // instead of failing here.
            return new Union(deagleObject as Cyteza.Ets.ObjectModel.Product.Union, this);
        }

        #endregion

        #region IEnumerable<Union> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<Union> GetEnumerator()
        {
            // OfType filters InnerList.Values down to Union wrappers and silently skips anything
            // else. The order is whatever Values yields.
            return InnerList.Values.OfType<Union>().GetEnumerator();
        }

        #endregion
    }
}
