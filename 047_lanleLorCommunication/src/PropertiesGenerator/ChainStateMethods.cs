/*
 * Validates chain state transitions for the property builder by reading the AllowedNextChainStates
 * attribute on the current enum value.
 */
using lanleLor.Communication.PropertiesGenerator.Exceptions;
using lanleLor.Utils;

namespace lanleLor.Communication.PropertiesGenerator
{
    public static class ChainStateMethods
    {
        #region Methods

        public static ChainState NextState(this ChainState currentState, ChainState desiredNextState)
        {
            var currentStateAttribs = ReflectionUtils.ExtractAttributeFromEnumValue<AllowedNextChainStates>(currentState);

            // The transition passes only if every bit of the desired state is set in the allowed
            // flags; otherwise the exception carries both states.
            if ((currentStateAttribs.NextChainStates & desiredNextState) != desiredNextState)
                throw new InvalidChainStateException(currentState, desiredNextState);

            return desiredNextState;
        }

        #endregion Methods
    }
}
