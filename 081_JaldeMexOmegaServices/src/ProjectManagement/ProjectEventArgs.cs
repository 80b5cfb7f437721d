/*
 * Carries a single OmegaProject to event handlers in the Data property of an EventArgs.
 */
using System;

namespace JaldeMex.Omega.Services.ProjectManagement
{
    /// <summary>
    /// Implementation of the <see cref="EventArgs"/> for the project.
    /// </summary>
    public class ProjectEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public OmegaProject Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectEventArgs"/> class.
        /// </summary>
        /// <param name="data">Project.</param>
        public ProjectEventArgs(OmegaProject data)
        {
            // Stored as given, with no null check. The public setter also lets a handler replace
            // Data afterwards.
            Data = data;
        }
    }
}
