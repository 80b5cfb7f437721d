/*
 * Pairs a kind of design or panel problem with a flag that says whether it is critical. The
 * checking manager creates one instance per kind and attaches it to every detail record it
 * reports.
 */
namespace JaldeMex.Omega.Services.Commissioning
{
    public class DesignAndPanelError
    {
        public enum DesignAndPanelErrorType
        {
            UnlinkedLoad,
            UnlinkedDevice,
            UnconnectedLoad,
            IncompatibleLink,
            IncompleteLink,
            ValueOutOfRange,
            MissingController
        }

        public DesignAndPanelError(DesignAndPanelErrorType errorType, bool critical)
        {
            ErrorType = errorType;
            Critical = critical;
        }

        public DesignAndPanelErrorType ErrorType { get; set; }
        public bool Critical { get; set; }
    }
}
