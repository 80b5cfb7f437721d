/*
 * Defines two exceptions for projects that open empty or invalid, and a holder for an opened
 * project. Each exception passes its message and inner exception to the base Exception and keeps
 * the project's metadata, so a catch block can still read it. OmegaProject groups the metadata,
 * the Project, its Installation and the path in one object. The constructor fills all four, but
 * every property stays settable afterwards.
 */
using System;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.ProjectManagement
{
    /// <summary>
    /// Exception to handle empty project case
    /// </summary>
    public class EmptyProjectException : Exception
    {
        /// <summary>
        /// Project metadata so that tile on home page can be updated with catalog version
        /// </summary>
        public ProjectMetadata ProjectMetadata { get; set; }
    
        /// <summary>
        /// Constructor
        /// </summary>
        public EmptyProjectException(string message,Exception inner, ProjectMetadata projectMetadata) : base(message, inner)
        {
            // The metadata is kept as given, with no null check, so code that reads
            // ProjectMetadata from a caught exception has to handle null.
            this.ProjectMetadata = projectMetadata;
        }
    }

    /// <summary>
    /// Exception to handle invalid project case
    /// </summary>
    public class InvalidProjectException : Exception
    {
        /// <summary>
        /// Project metadata so that tile on home page can be updated with catalog version
        /// </summary>
        public ProjectMetadata ProjectMetadata { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public InvalidProjectException(string message, Exception inner, ProjectMetadata projectMetadata) : base(message, inner)
        {
            // This works like EmptyProjectException, so a handler can treat both exceptions alike
            // and use the metadata either way.
            this.ProjectMetadata = projectMetadata;
        }
    }

    /// <summary>
    /// This object holds an opened jalneTix project along with its installation
    /// </summary>
    public class OmegaProject
    {
        /// <summary>
        /// Project metadata
        /// </summary>
        public ProjectMetadata ProjectMetadata { get; set; }

        /// <summary>
        /// Omega project
        /// </summary>
        public Project Project { get; set; }

        /// <summary>
        /// MicroApp CYTEZA installation
        /// </summary>
        public Installation Installation { get; set; }
        /// <summary>
        /// Project path
        /// </summary>
        public string ProjectPath { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public OmegaProject(ProjectMetadata projectMetadata, Project project, Installation installation, string projectPath)
        {
            // Each argument is assigned as given, without validation, so null values pass into the
            // holder unchanged.
            this.ProjectMetadata = projectMetadata;
            this.Project = project;
            this.Installation = installation;
            this.ProjectPath = projectPath;
        }
    }
}
