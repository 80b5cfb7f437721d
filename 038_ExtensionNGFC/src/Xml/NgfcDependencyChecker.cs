using Pellabex.Interfaces;
using Pellabex.Xml.Processing.Dependencies.Evaluator;
using Extension.NGFC.Xml.Interfaces;

namespace Extension.NGFC.Xml
{
    /// <summary>
    /// Class for checking the implementation dependency for the NGFC.
    /// </summary>
    public class NgfcDependencyChecker : DependencyChecker, INgfcDependencyChecker
    {
        // class for checking the implementation dependency
        #region Public

        /// <summary>
        /// Creates a new instance of <see cref="NgfcDependencyChecker"/>
        /// </summary>
        public NgfcDependencyChecker(IDeviceDescriptionProvider deviceDescriptionProvider, INgfcDependencyIndexEvaluator dependencyIndexEvaluator) :
            base(deviceDescriptionProvider, dependencyIndexEvaluator)
        {
        }
        #endregion
    }
}
