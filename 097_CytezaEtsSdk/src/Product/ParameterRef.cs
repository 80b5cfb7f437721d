/*
 * Presents an object-model parameter reference through the SDK, with its text, access, value and
 * display order read straight from the wrapped object. The referenced Parameter and
 * ParameterCalculation are resolved to SDK wrappers by matching the wrapped objects against the
 * application program's collections. The results are kept in fields. Union parameters are looked
 * for in each union's UnionParameters, because they are not in the program's plain parameter list.
 * A lookup that finds nothing leaves its field null and runs again on the next read.
 */
namespace Cyteza.Ets.Sdk.Product
{
    using System.Linq;
    using Cyteza.Ets.Common.Types.Enumerations;
    using Cyteza.Ets.ObjectModel.Product;

    public sealed class ParameterRef : DomObject
    {
        /// <summary>
        /// Cached lookup results. They stay null when the reference has nothing to point to or when
        /// no match has been found yet.
        /// </summary>
        private ParameterCalculation _parameterCalculation;
        private Parameter _parameter;
        internal ParameterRef(global::Cyteza.Ets.ObjectModel.Product.ParameterReference deagleObject, global::Cyteza.Ets.Sdk.Product.ParameterRefCollection parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public global::Cyteza.Ets.Sdk.Product.ApplicationProgram Parent
        {
            get
            {
                return (global::Cyteza.Ets.Sdk.Product.ApplicationProgram)ParentInternal;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.ParameterRefCollection ParentCollection
        {
            get
            {
                return (global::Cyteza.Ets.Sdk.Product.ParameterRefCollection)ParentCollectionInternal;
            }
        }

        public string Name
        {
            get
            {
                return TypedDeagleObject.Name;
            }
        }

        public string SuffixText
        {
            get
            {
                return TypedDeagleObject.SuffixText;
            }
        }

        public string Tag
        {
            get
            {
                return TypedDeagleObject.Tag;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.ParameterCalculation ParameterCalculation
        {
            get
            {
                // The lookup is skipped when the wrapped reference has no calculation, so the
                // result is null without a search.
                if (_parameterCalculation == null && TypedDeagleObject.ParameterCalculation != null)
                {
                    // Uses == on the wrapped objects to find the first matching wrapper in
                    // Parent.ParameterCalculations.
                    _parameterCalculation = Parent.ParameterCalculations.Where(p => p.DeagleObject == TypedDeagleObject.ParameterCalculation).FirstOrDefault();
                }

                return _parameterCalculation;
            }
        }

        public int DisplayOrder
        {
            get
            {
                return TypedDeagleObject.DisplayOrder;
            }
        }

        public object DefaultValue
        {
            get
            {
                // Returns the same object as Value. There is no separate stored default.
                return Value;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.Parameter Parameter
        {
            get
            {
                if (_parameter == null && TypedDeagleObject.Parameter != null)
                {
                    // Kept in a local so the lambdas below compare against one captured object.
                    global::Cyteza.Ets.ObjectModel.Product.Parameter deagleParameter = TypedDeagleObject.Parameter;

                    // Union member parameters are kept inside their unions, so the plain parameter
                    // list would not find them.
                    if (deagleParameter is UnionMemoryParameter ||
                        deagleParameter is UnionPropertyParameter)
                    {
                        // Searches the unions in order and stops at the first one that holds a
                        // match. If no union matches, _parameter is null when the loop ends.
                        foreach (Union union in Parent.Parameters.Unions)
                        {
                            _parameter = union.UnionParameters.Where(p => p.DeagleObject == deagleParameter).FirstOrDefault();
                            if (_parameter != null)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Any other parameter is searched for only in
                        // Parent.Parameters.Parameters.
                        _parameter = Parent.Parameters.Parameters.Where(p => p.DeagleObject == deagleParameter).FirstOrDefault();
                    }
                }

                return _parameter;
            }
        }

        public string Text
        {
            get
            {
                return TypedDeagleObject.Text;
            }
        }

        public Access Access
        {
            get
            {
                return TypedDeagleObject.Access;
            }
        }

        public object Value
        {
            get
            {
                return TypedDeagleObject.Value;
            }
        }

        private global::Cyteza.Ets.ObjectModel.Product.ParameterReference TypedDeagleObject
        {
            get
            {
                return (global::Cyteza.Ets.ObjectModel.Product.ParameterReference)DeagleObject;
            }
        }
    }
}
