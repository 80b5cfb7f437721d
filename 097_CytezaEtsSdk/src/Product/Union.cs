using System.Linq;
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class Union: DomObject
    {
        private ParameterCollection _unionParameterCollection;
        internal Union(ObjectModel.Product.Union deagleObject, ParameterUnionCollection parentCollection): base(deagleObject, parentCollection.ParentInternal, parentCollection) {}

        /// <summary>
        ///  Gets the parent 'ApplicationProgram' object.
        /// </summary>
        public ApplicationProgram Parent
        {
            get { return (ApplicationProgram)ParentInternal; }
        }

        /// <summary>
        /// Gets the parent collection. which is a <see cref="ParameterUnionCollection"/> object.
        /// </summary>
        public ParameterUnionCollection ParentCollection
        {
            get { return (ParameterUnionCollection)ParentCollectionInternal; }
        }

        /// <summary>
        /// Gets a collection of 'Parameter' objects.
        /// </summary>
        public ParameterCollection UnionParameters
        {
            get { return _unionParameterCollection ?? (_unionParameterCollection = new ParameterCollection(TypedDeagleObject.UnionParameters, this)); }
        }

        /// <summary>
        /// size of union in bits
        /// </summary>
        public uint SizeInBit
        {
            get { return TypedDeagleObject.SizeInBit; }
        }

        private ObjectModel.Product.Union TypedDeagleObject
        {
            get { return (ObjectModel.Product.Union)DeagleObject; }
        }
    }
}
