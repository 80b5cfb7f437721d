using Pellabex.Communication.Requests;
using Pellabex.Xml.Processing.Dependencies.Evaluator;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Xml.Interfaces;

namespace Extension.NGFC.Xml
{
    /// <summary>
    /// Class for evaluation the denpendency for the parameter for the NGFC.
    /// </summary>
    public class NgfcParameterResolver : ParameterResolver, INgfcParameterResolver
    {
        #region Public

        /// <summary>
        /// Creates a new instance of <see cref="NgfcParameterResolver"/>
        /// </summary>
        public NgfcParameterResolver(IRequestCreator requestCreator, INgfcParameterServices parameterService) : base(requestCreator, parameterService)
        {
        }

        #endregion
    }
}
