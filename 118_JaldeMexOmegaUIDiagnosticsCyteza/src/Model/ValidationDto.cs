namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Model
{
    /// <summary>
    /// Data Transfer Object to be sent to the validation results module
    /// </summary>
    public class ValidationDto
    {
        /// <summary>
        /// String holding the Validation project's name
        /// </summary>
        public string ProjectName { get; set; }
        /// <summary>
        /// Enum for the tools available at the Diagnostic v2 Module
        /// </summary>
        public DiagnosticToolType Tool { get; set; }
    }
}
