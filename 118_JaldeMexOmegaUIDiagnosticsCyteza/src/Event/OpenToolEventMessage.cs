using System.Collections.Generic;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Event {
    /// <summary>
    /// Event Published to Open a specific Diagnostics Tool
    /// </summary>
    public class OpenToolEventMessage {
        /// <summary>
        /// Diagnostics Tool to be opened
        /// </summary>
        public DiagnosticToolType Tool { get; set; }
        /// <summary>
        /// Sub-tools that should become available during the diagnose
        /// </summary>
        public List<DiagnosticToolType> SubTools { get; set; }
    }
}
