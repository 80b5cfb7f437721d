/*
 * Exception raised when a chain state transition is not among those the current state's attribute
 * allows; it records both the current and the desired state.
 */
using System;

namespace lanleLor.Communication.PropertiesGenerator.Exceptions
{
    public class InvalidChainStateException : Exception
    {
        public ChainState CurrentState { get; private set; }

        public ChainState DesiredNewState { get; private set; }

        ///<summary>
        /// Initializes a new instance of the <see cref="InvalidChainStateException"/> class.
        ///</summary>
        public InvalidChainStateException(ChainState currentState, ChainState desiredNewState)
        {
            CurrentState = currentState;
            DesiredNewState = desiredNewState;
        }

        #region Public Methods and Operators

        /// <summary>
        /// The explanatory text exists only in ToString; Message keeps the base class's default
        /// text because no message is passed to the base constructor.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Passing from {0} to {1} is not allowed", CurrentState, DesiredNewState);
        }
        #endregion Public Methods and Operators
    }
}
