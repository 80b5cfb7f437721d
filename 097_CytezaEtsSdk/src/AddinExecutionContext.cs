using System;

namespace Cyteza.Ets.Sdk
{
    /// <summary>
    /// The write permission of a project add-in: it may change what lies in its own project.
    /// </summary>
    partial class AddinExecutionContext
    {
        public override void ValidateWriteAccess(ObjectModel.DomObject objectToBeValidated)
        {
            for (ObjectModel.DomObject current = objectToBeValidated; current != null; current = current.ParentInternal)
            {
                if (current == ContextObject)
                {
                    return;
                }
            }
            throw new UnauthorizedAccessException();
        }
    }
}
