/*
 * Base for wrappers that live inside a project. It finds the enclosing installation by walking
 * parent links and caches it, derives the project from that installation or from a direct parent,
 * and forwards the object model's split-and-merge rule results. NotifyNewParentsBound clears the
 * cache so the next read walks the new chain.
 */
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk
{
    public abstract class ProjectRelatedObject : DomObject
    {
        #region Fields

        private Installation _parentInstallation;

        #endregion

        #region Constructors

        internal ProjectRelatedObject(Cyteza.Ets.ObjectModel.DomObject deagleObject, DomObject parent, DomCollectionBase parentCollection) : base(deagleObject, parent, parentCollection)
        {
        }
        #endregion

        #region Public properties
        public Installation ParentInstallation
        {
            get
            {
                // Project itself is excluded, so for a Project this always returns null. A search
                // that found nothing leaves the cache null and runs again on the next read.
                if (_parentInstallation == null && GetType() != typeof(Project.Project))
                {
                    DomObject parent = this;
                    // Climbs ParentInternal until it reaches an Installation or the top of the
                    // chain. Because it starts at this, an Installation reports itself.
                    while (!(parent is Installation) && parent != null)
                    {
                        parent = parent.ParentInternal;
                    }

                    _parentInstallation = parent as Installation;
                }

                return _parentInstallation;
            }
        }

        internal override void NotifyNewParentsBound()
        {
            // Only clears the cache; the walk is postponed until ParentInstallation is next read.
            _parentInstallation = null;
        }

        public Cyteza.Ets.Sdk.Project.Project ParentProject
        {
            get
            {
                // Objects with an installation take that installation's Parent as their project.
                // Objects sitting directly under a project fall through to the next check.
                if (ParentInstallation != null)
                {
                    return ParentInstallation.Parent;
                }

                if (ParentInternal is Cyteza.Ets.Sdk.Project.Project)
                {
                    return (Cyteza.Ets.Sdk.Project.Project)ParentInternal;
                }

                return null;
            }
        }

        #endregion

        #region Split and merge properties

        public SplitAndMergeEditRuleResults? SplitAndMergeEditRuleResult
        {
            get { return DeagleObject.SplitAndMergeEditRuleResult; }
        }

        public SplitAndMergeEditRuleResults? SplitAndMergeDeleteRuleResult
        {
            get { return DeagleObject.SplitAndMergeDeleteRuleResult; }
        }

        #endregion
    }
}
