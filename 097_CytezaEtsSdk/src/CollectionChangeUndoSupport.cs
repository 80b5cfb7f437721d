/*
 * Wraps one add or remove on a collection in an undo marker on the owning project. The constructor
 * builds a localized description from a resource template, the item count and a property name, and
 * then opens the marker. The caller makes the change and calls Commit. Dispose rolls the marker
 * back whenever Commit was not reached, so a using block undoes a change that threw part way.
 */
using System;
using System.Globalization;
using System.Resources;
using Cyteza.Ets.Naming;

namespace Cyteza.Ets.Sdk
{
    internal class CollectionChangeUndoSupport : IDisposable
    {
        public enum CollectionOperation
        {
            Add,
            Remove
        }

        private static readonly ResourceManager s_resources = new ResourceManager(typeof(CollectionChangeUndoSupport));

        private bool _committed;
        private ObjectModel.Project.Project _parentProject;
        private ObjectModel.DomObject _deagleDomObject;

        /// <summary>
        /// The project is taken from the object's ParentProject; an SDK Project has no parent
        /// project of its own, so its own underlying project is used instead.
        /// </summary>
        public CollectionChangeUndoSupport(string propertyName, ProjectRelatedObject domObject, object value, CollectionOperation collectionOperation, int count)
        {
            if (domObject.ParentProject != null)
            {
                _parentProject = (ObjectModel.Project.Project)domObject.ParentProject.DeagleObject;
            }
            else
            {
                //Hack folks for Device:ProjectRelatedObject
                if (domObject is Cyteza.Ets.Sdk.Project.Project)
                {
                    _parentProject = ((Cyteza.Ets.Sdk.Project.Project)domObject).TypedDeagleObject;
                }
            }
            

            _deagleDomObject = domObject.DeagleObject;

            string template = null;

            switch (collectionOperation)
            {
                case CollectionOperation.Add:
                    template = s_resources.GetString("AddedItem");
                    break;

                case CollectionOperation.Remove:
                    template = s_resources.GetString("RemovedItem");
                    break;
            }

            // An operation value other than Add or Remove leaves the template null and ends here
            // with an ArgumentException.
            if (String.IsNullOrEmpty(template))
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                                                                  "The requested resource is not found"));
            }

            // Count 1 keeps the name as given; counts 0, 2 or more look up the name with the
            // suffix Plural, so a name X with count 3 is looked up as XPlural.
            if (count != 1)
            {
                // We want to display the plural form of the property name.
                // e.g. "Added 2 dependents to ..." instead of "Added 2 dependent to ..."
                // To do this we assume if we have 0 or more than one items to add or remove
                // we need to use the plural form of the property name.
                propertyName += "Plural";
            }

            string actualPropertyName = PropertyNames.GetPropertyName(propertyName);

            if (String.IsNullOrEmpty(actualPropertyName))
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                                                                  "The requested PropertyName '{0}' is not found in the resources",
                                                                  propertyName));
            }

            // Template arguments: {0} is the count, {1} the resolved property name, {2} the target
            // object and {3} the value, with null shown as a localized text.
            string actionDescriptiveText = String.Format(CultureInfo.CurrentCulture, template, count, actualPropertyName, _deagleDomObject,
                                                         TranslatePropertyValue(value));

                // The marker is opened last, after every lookup that can throw, so a constructor
                // that fails leaves no marker open.
                _parentProject.OpenUndoMarker(actionDescriptiveText);
            _committed = false;
        }

        internal CollectionChangeUndoSupport(string propertyName, ProjectRelatedObject domObject, object value, CollectionOperation collectionOperation):this(propertyName, domObject, value, collectionOperation, 1)
        {
            
        }

        private static object TranslatePropertyValue(object value)
        {
            if (value == null)
            {
                return s_resources.GetString("CollectionValueNull");
            }

            return value;
        }

        /// <summary>
        /// _committed is set only after the project call returns, so if committing throws, Dispose
        /// still rolls back.
        /// </summary>
        public void Commit()
        {
            _parentProject.CommitOpenUndoMarker();
            _committed = true;
        }

        public void Dispose()
        {
            if (!_committed)
            {
                _parentProject.RollbackOpenUndoMarker();
            }
        }
    }
}
