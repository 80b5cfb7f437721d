using System.Collections.Generic;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Event {
    /// <summary>
    /// Event Published on tool finish, designed to inform Diagnostics module to open a Results Module on the Validation Module Wizard.
    /// </summary>
    public class ToolResultEventMessage {
        /// <summary>
        /// Diagnostics Tool
        /// </summary>
        public DiagnosticToolType Tool { get; set; }
        /// <summary>
        /// List of diagnostics results to be presented in the Results Module.
        /// </summary>
        public List<object> Results { get; set; }
    }
}
