using System.Linq;
using DO = Cyteza.Ets.ObjectModel;
using DOProduct = Cyteza.Ets.ObjectModel.Product;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents an parameter used for calculation.
    /// </summary>
    public sealed class CalculationParameter
    {
        ApplicationProgram _applicationProgram;
        ParameterCalculation _parameterCalculation;
        ParameterRef _parameterRef;
        DOProduct.CalculationParameter _calculationParameter;

        internal CalculationParameter(DOProduct.CalculationParameter deagleObject, ApplicationProgram applicationProgram)
        {
            _applicationProgram = applicationProgram;
            _calculationParameter = deagleObject;
        }
        /// <summary>
        /// Gets the parameter calculation.
        /// </summary>
        /// <value>The parameter calculation.</value>
        public ParameterCalculation ParameterCalculation
        {
            get
            {
                if (_parameterCalculation == null)
                {
                    _parameterCalculation = new ParameterCalculation(_calculationParameter.ParameterCalculation, _applicationProgram.ParameterCalculations);
                    }
                return _parameterCalculation;
            }
        }

        /// <summary>
        /// Gets the parameter ref.
        /// </summary>
        /// <value>The parameter ref.</value>
        public ParameterRef ParameterRef
        {
            get
            {
                if (_parameterRef == null)
                {
                    _parameterRef = this.ParameterCalculation.Parent.ParameterRefs.Where(p => p.Id == _calculationParameter.ParameterRef.Id.ToString()).FirstOrDefault();
                }
                return _parameterRef;
            }
        }

        /// <summary>
        /// Gets the name of the alias.
        /// </summary>
        /// <value>The name of the alias.</value>
        public string AliasName
        {
            get
            {
                return _calculationParameter.AliasName;
            }
        }
    }
}
