/*
 * Immutable pair of a MediationResult and free-text detail, both set once in the constructor and
 * exposed read-only.
 */
namespace lanleLor.Base
{
    public class MediationResultWithDescription
    {
        #region Constructors

        public MediationResultWithDescription(MediationResult mediationResult, string additionalDescription)
        {
            this.MediationResult = mediationResult;
            AdditionalDescription = additionalDescription;
        }

        #endregion Constructors

        #region Properties

        public MediationResult MediationResult { get; }

        public string AdditionalDescription { get; }

        #endregion Properties
    }
}
