/*
 * Wraps a data-object application program and exposes its parameter list and its parameter unions
 * as SDK collections. Each collection is built on first access and cached, so repeated reads
 * return the same instance. Both collections get the SDK application program so their items can
 * refer back to it.
 */
using DO = Cyteza.Ets.ObjectModel;
using DOProduct = Cyteza.Ets.ObjectModel.Product;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents all parameters in the application
    /// </summary>
    public sealed class ApplicationParameter
    {
        DOProduct.ApplicationProgram _parent;
        ParameterCollection _parameters;
        ApplicationProgram _applicationProgram;
        ParameterUnionCollection _unionCollection;

        internal ApplicationParameter(DOProduct.ApplicationProgram deagleObject, ApplicationProgram applicationProgram)
        {
            _applicationProgram = applicationProgram;
            _parent = deagleObject;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public ParameterCollection Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    // _parent.Parameters is read without a null check;
                    // ApplicationProgram.Parameters creates this wrapper only when that value is
                    // non-null.
                    _parameters = new ParameterCollection(_parent.Parameters.Parameters, _applicationProgram);
                }
                return _parameters;
            }
        }

        /// <summary>
        /// Gets the unions.
        /// </summary>
        /// <value>The unions.</value>
        public ParameterUnionCollection Unions
        {
            get
            {
                if (_unionCollection == null)
                {
                    // Same lazy caching as Parameters, applied to the unions list.
                    _unionCollection = new ParameterUnionCollection(_parent.Parameters.Unions, _applicationProgram);
                }
                return _unionCollection;
            }
        }
    }
}
