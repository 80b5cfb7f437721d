/*
 * Presents an object-model calculation through the SDK. It holds a left and a right parameter list
 * and a transformation text for each direction. LParameters and RParameters build a new list of
 * CalculationParameter wrappers on every read, and give each wrapper the owning application
 * program rather than this calculation. Nothing is cached, so two reads return different list and
 * wrapper instances over the same underlying objects. The transformation and language strings are
 * returned as stored and are not checked or run here.
 */
namespace Cyteza.Ets.Sdk.Product
{
    using System.Collections.Generic;
    using Cyteza.Ets.ObjectModel.Product;

    public sealed class ParameterCalculation : DomObject
    {
        internal ParameterCalculation(global::Cyteza.Ets.ObjectModel.Product.ParameterCalculation deagleObject, global::Cyteza.Ets.Sdk.Product.ParameterCalculationCollection parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public global::Cyteza.Ets.Sdk.Product.ApplicationProgram Parent
        {
            get
            {
                // The parent must be an ApplicationProgram. Any other parent type throws
                // InvalidCastException.
                return (global::Cyteza.Ets.Sdk.Product.ApplicationProgram)ParentInternal;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.ParameterCalculationCollection ParentCollection
        {
            get
            {
                return (global::Cyteza.Ets.Sdk.Product.ParameterCalculationCollection)ParentCollectionInternal;
            }
        }

        public string Name
        {
            get
            {
                return TypedDeagleObject.Name;
            }
        }

        public ICollection<global::Cyteza.Ets.Sdk.Product.CalculationParameter> LParameters
        {
            get
            {
                // A new list is made on every read. If the object model holds 3 left parameters,
                // each call allocates 3 new wrappers, so a caller that loops over the result
                // several times should keep it.
                ICollection<global::Cyteza.Ets.Sdk.Product.CalculationParameter> lParameters = new List<global::Cyteza.Ets.Sdk.Product.CalculationParameter>();

                foreach (global::Cyteza.Ets.ObjectModel.Product.CalculationParameter lParameterDeagleObject in TypedDeagleObject.LParameters)
                {
                    // The wrapper is given Parent (the application program), not this calculation,
                    // so it resolves against the program.
                    lParameters.Add(new global::Cyteza.Ets.Sdk.Product.CalculationParameter(lParameterDeagleObject, Parent));
                }

                return lParameters;
            }
        }

        public ICollection<global::Cyteza.Ets.Sdk.Product.CalculationParameter> RParameters
        {
            get
            {
                ICollection<global::Cyteza.Ets.Sdk.Product.CalculationParameter> rParameters = new List<global::Cyteza.Ets.Sdk.Product.CalculationParameter>();

                foreach (global::Cyteza.Ets.ObjectModel.Product.CalculationParameter rParameterDeagleObject in TypedDeagleObject.RParameters)
                {
                    // This mirrors LParameters. The wrappers are rebuilt on each read, and
                    // changing the returned list does not change the model.
                    rParameters.Add(new global::Cyteza.Ets.Sdk.Product.CalculationParameter(rParameterDeagleObject, Parent));
                }

                return rParameters;
            }
        }

        public string LRTransformation
        {
            get
            {
                // The left-to-right text is passed through as is. RLTransformation covers the
                // opposite direction.
                return TypedDeagleObject.LRTransformation;
            }
        }

        public string RLTransformation
        {
            get
            {
                return TypedDeagleObject.RLTransformation;
            }
        }

        public string Language
        {
            get
            {
                return TypedDeagleObject.Language;
            }
        }

        private global::Cyteza.Ets.ObjectModel.Product.ParameterCalculation TypedDeagleObject
        {
            get
            {
                return (global::Cyteza.Ets.ObjectModel.Product.ParameterCalculation)DeagleObject;
            }
        }
    }
}
