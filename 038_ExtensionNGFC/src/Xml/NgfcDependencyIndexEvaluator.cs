using Pellabex.Xml.Processing.Dependencies.Evaluator;
using Extension.NGFC.Xml.Interfaces;

namespace Extension.NGFC.Xml
{
    /// <summary>
    /// Class for evaluation the denpendency indices for the NGFC.
    /// </summary>
    public class NgfcDependencyIndexEvaluator : DependencyIndexEvaluator, INgfcDependencyIndexEvaluator
    {
        #region Public

        /// <summary>
        /// Creates a new instance of <see cref="NgfcDependencyIndexEvaluator"/>
        /// </summary>
        public NgfcDependencyIndexEvaluator(INgfcParameterResolver parameterResolver) : base(parameterResolver)
        {
        }

        #endregion

    }
}
