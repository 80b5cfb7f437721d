/*
 * Builds the add-in-side initialization context from the host's contract. Three lazily cached
 * properties depend on each other in a chain. DeagleProject casts the contract's project to the
 * object-model type. Root wraps that project's root together with an execution context built from
 * the host context and add-in id. Project finds the SDK project in Root with the same ProjectId.
 * The constructor reads Root and Project so that the caches are filled, and a wrong project type
 * fails, as soon as the context is created.
 */
using System;
using System.Linq;
using Cyteza.Ets.Sdk.AddIns.AddInViews;
using Cyteza.Ets.Sdk.AddIns.Contracts;
using Cyteza.Ets.Sdk.Project;
using System.AddIn.Pipeline;
using System.Xml;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.Common.Resources;

namespace Cyteza.Ets.Sdk.AddIns.AddInSideAdapters
{
    public class InitializationContextAdapter : AddInViews.IInitializationContext
    {
        private readonly Contracts.IInitializationContext _contract;
        private readonly ContractHandle _handle;
        private Root _root;
        private Project.Project _project;
        private ObjectModel.Project.Project _deagleProject;
        private object _hostContext;
 
        internal InitializationContextAdapter(Contracts.IInitializationContext contract, object hostContext)
        {
            _contract = contract;
            _hostContext = hostContext;
            // The ContractHandle takes a lifetime token on the contract, keeping it alive across
            // the pipeline while this adapter exists.
            _handle = new ContractHandle(contract);

            // These reads are only for their side effect of running the lazy getters.
            var root = Root;
            var project = Project;
        }

        public Project.Project Project
        {
            get
            {
                if (null == _project)
                {
                    // FirstOrDefault yields null when no project id matches. The field then stays
                    // null, so the next read searches again.
                    _project = Root.Projects.FirstOrDefault(n => n.ProjectId == DeagleProject.ProjectId);
                }

                return _project;
            }
        }

        public Cyteza.Ets.Common.Resources.IEtsResources Resources
        {
            get
            {
                return _contract.Resources;
            }
        }

        public XmlDocument Configuration
        {
            get
            {
                return _contract.Configuration;
            }
        }

        public XmlDocument UserConfiguration
        {
            get
            {
                return this._contract.UserConfiguration;
            }
        }

        private Root Root
        {
            get
            {
                if (null == _root)
                {
                    // Built once. Every later read returns the same Root, so SDK objects created
                    // through it share one root.
                    _root = new Root(DeagleProject.Root, new AddinExecutionContext(DeagleProject, _hostContext, _contract.AddinId));
                }

                return _root;
            }
        }

        private Cyteza.Ets.ObjectModel.Project.Project DeagleProject
        {
            get
            {
                if (null == _deagleProject)
                {
                    var project = _contract.Project as Cyteza.Ets.ObjectModel.Project.Project;
                    if (null == project)
                    {
                        // The message includes the actual runtime type name, which helps diagnose
                        // a host that passed the wrong kind of project.
                        throw new InvalidOperationException("Invalid project type in add-in contract: " + _contract.Project.GetType().Name);
                    }
                    _deagleProject = project;
                }
                return _deagleProject;
            }
        }


        public Cyteza.Ets.Sdk.AddIns.AddInViews.IHostNotification HostNotification
        {
            // Each read creates a new adapter around the current contract value. Nothing is
            // cached.
            get { return new HostNotificationAdapter(_contract.HostNotification); }
        }

        /// <summary>
        /// One DialogService is created with the context and kept for its lifetime.
        /// </summary>
        public IDialogService DialogService { get; } = new DialogService();
    }
}
