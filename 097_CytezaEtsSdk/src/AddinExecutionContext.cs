using System;

namespace Cyteza.Ets.Sdk
{
    /// <summary>
    /// The write permission of a project add-in: it may change the elements of its own project.
    /// </summary>
    partial class AddinExecutionContext
    {
        public override void ValidateWriteAccess(ObjectModel.DomObject objectToBeValidated)
        {
            var projectRelatedObject = objectToBeValidated as ObjectModel.ProjectRelatedDomObject;
            if (projectRelatedObject == null || projectRelatedObject.ParentProject != ContextObject)
            {
                throw new UnauthorizedAccessException();
            }
        }
    }
}
