/*
 * Presents an object-model parameter through the SDK. Its direct parent is either an
 * ApplicationProgram or a Union. Parent and ApplicationProgram both resolve a Union parent through
 * to the Union's own Parent. Most members are virtual, so derived wrappers can replace how a value
 * is read. The parameter type wrapper is found by matching the wrapped type object against the
 * application program's ParameterTypes, and is then cached.
 */
namespace Cyteza.Ets.Sdk.Product
{
    using System.Linq;
    using Cyteza.Ets.Common.Types.Enumerations;
    using Cyteza.Ets.ObjectModel.Product;

    public class Parameter : DomObject
    {
        /// <summary>
        /// Stays null until a lookup finds a match. If no match is found, it stays null and the
        /// search runs again on the next read.
        /// </summary>
        private ParameterType _parameterType;
        internal Parameter(global::Cyteza.Ets.ObjectModel.Product.Parameter deagleObject, global::Cyteza.Ets.Sdk.Product.ParameterCollection parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public global::Cyteza.Ets.Sdk.Product.ApplicationProgram Parent
        {
            get
            {
                // Parameters held in a union have the Union as their direct parent. The
                // application program is one level up.
                if (ParentInternal is global::Cyteza.Ets.Sdk.Product.Union)
                {
                    return ((global::Cyteza.Ets.Sdk.Product.Union)ParentInternal).Parent;
                }

                // Any parent that is neither a Union nor an ApplicationProgram throws
                // InvalidCastException here.
                return (global::Cyteza.Ets.Sdk.Product.ApplicationProgram)ParentInternal;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.ParameterCollection ParentCollection
        {
            get
            {
                return (global::Cyteza.Ets.Sdk.Product.ParameterCollection)ParentCollectionInternal;
            }
        }

        public string Name
        {
            get
            {
                return TypedDeagleObject.Name;
            }
        }

        public virtual bool LegacyPatchAlways
        {
            get
            {
                return TypedDeagleObject.LegacyPatchAlways;
            }
        }

        public virtual string Text
        {
            get
            {
                return TypedDeagleObject.Text;
            }
        }

        public virtual string SuffixText
        {
            get
            {
                return TypedDeagleObject.SuffixText;
            }
        }

        public virtual global::Cyteza.Ets.Sdk.Product.ParameterType ParameterType
        {
            get
            {
                // The lookup is skipped when the wrapped parameter has no type, so the property
                // returns null in that case.
                if (_parameterType == null && TypedDeagleObject.ParameterType != null)
                {
                    // Compares the wrapped objects with ==, which reads through
                    // Parent.ParameterTypes and may build that collection. The first match wins,
                    // and the result is null if nothing matches.
                    _parameterType = Parent.ParameterTypes.Where(p => p.DeagleObject == TypedDeagleObject.ParameterType).FirstOrDefault();
                }

                return _parameterType;
            }
        }

        public virtual Access Access
        {
            get
            {
                return TypedDeagleObject.Access;
            }
        }

        public virtual object Value
        {
            get
            {
                return TypedDeagleObject.Value;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.ApplicationProgram ApplicationProgram
        {
            get
            {
                // This resolves the same way as Parent.
                if (ParentInternal is global::Cyteza.Ets.Sdk.Product.Union)
                {
                    return ((global::Cyteza.Ets.Sdk.Product.Union)ParentInternal).Parent;
                }

                return (global::Cyteza.Ets.Sdk.Product.ApplicationProgram)ParentInternal;
            }
        }

        private global::Cyteza.Ets.ObjectModel.Product.Parameter TypedDeagleObject
        {
            get
            {
                return (global::Cyteza.Ets.ObjectModel.Product.Parameter)DeagleObject;
            }
        }
    }
}
